/*
 * Entity mapped to the Passport table, holding a staff member's name, login, password and role,
 * each required with a length limit. Id is the key by naming convention, and Staff is the related
 * staff record.
 */
namespace GalleTra.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Passport")]
    public partial class Passport
    {
        public int Id { get; set; }

        [Required]
        [StringLength(50)]
        public string NameStaff { get; set; }

        [Required]
        [StringLength(30)]
        public string LoginStaff { get; set; }

        [Required]
        [StringLength(70)]
        public string PasswordStaff { get; set; }

        [Required]
        [StringLength(30)]
        public string RoleStaff { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
