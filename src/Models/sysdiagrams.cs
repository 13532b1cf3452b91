/*
 * Entity for the sysdiagrams table, keyed by diagram_id, with a required name of up to 128
 * characters, an optional version and the raw definition bytes.
 */
namespace GalleTra.Models
{
    using System.Data.Entity.Infrastructure;
	using System.ComponentModel.DataAnnotations;

    public partial class sysdiagrams
    {
        [Required]
        [StringLength(128)]
        public string name { get; set; }

        public int principal_id { get; set; }

        [Key]
        public int diagram_id { get; set; }

        public int? version { get; set; }

        public byte[] definition { get; set; }
    }
}
