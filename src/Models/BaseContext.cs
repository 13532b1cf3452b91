/*
 * Entity Framework context over the four tables, using the BaseConnection connection string from
 * configuration. OnModelCreating adds nothing, so mapping comes only from attributes and
 * conventions.
 */
namespace GalleTra.Models
{
    using System.Data.Entity;
    
    public partial class BaseContext : DbContext
    {
        public BaseContext()
            : base("name=BaseConnection")
        {
        }

        public virtual DbSet<Company> Company { get; set; }
        public virtual DbSet<Passport> Passport { get; set; }
        public virtual DbSet<Staff> Staff { get; set; }
        public virtual DbSet<sysdiagrams> sysdiagrams { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    }
}
