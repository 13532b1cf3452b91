/*
 * Entity mapped to the Staff table and keyed by NameStaff rather than Id. It holds a required
 * company name, a contract status, the owning Company and a set of Passport records.
 */
namespace GalleTra.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Staff")]
    public partial class Staff
    {
        public Staff()
        {
            // Starting with an empty set keeps Passport non-null for new objects.
            Passport = new HashSet<Passport>();
        }

        /// <summary>
        /// Generated by the database, but not the key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [Required]
        [StringLength(50)]
        public string NameCompany { get; set; }

        [StringLength(50)]
        [Key]
        public string NameStaff { get; set; }

        [Required]
        [StringLength(30)]
        public string ContractStatus { get; set; }

        public virtual Company Company { get; set; }

        public virtual ICollection<Passport> Passport { get; set; }
    }
}
