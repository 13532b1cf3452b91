/*
 * Entity mapped to the Company table, whose primary key is NameCompany rather than Id. Id is only
 * a database-generated identity column.
 */
namespace GalleTra.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Company")]
    public partial class Company
    {
        public Company()
        {
            // The Staff set starts empty so a new company's navigation is never null.
            Staff = new HashSet<Staff>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [StringLength(50)]
        [Key]
        public string NameCompany { get; set; }

        [Required]
        [StringLength(70)]
        public string AddressCompany { get; set; }

        public virtual ICollection<Staff> Staff { get; set; }

    }
}
