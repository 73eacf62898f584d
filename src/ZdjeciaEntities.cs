/*
 * Entity Framework context that exposes the Kategorie and Zdjecia sets through the connection
 * string named ZdjeciaEntities.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Zdjecia
{
    public class ZdjeciaEntities : DbContext
    {
        public ZdjeciaEntities()
            : base("name=ZdjeciaEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Blocks code-first model building, so the model must come from the connection
            // string's metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Kategoria> Kategorie { get; set; }
        public DbSet<Zdjecie> Zdjecia { get; set; }
    }
}
