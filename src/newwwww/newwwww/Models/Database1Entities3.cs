/*
 * Entity Framework context whose model and connection come from the Database1Entities3 connection
 * string in configuration.
 */
namespace newwwww.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Database1Entities3 : DbContext
    {
        public Database1Entities3()
            : base("name=Database1Entities3")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here keeps Code First from building a model, so the context depends on the
            // model metadata named by the connection string.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<CustomerContact> CustomerContacts { get; set; }
        public DbSet<AdminRecord> AdminRecords { get; set; }
    }
}
