using Microsoft.EntityFrameworkCore;
using Model.Entities;
using System.Configuration;

namespace Model.Concrete
{
    /// <summary>
    /// The local SQLite database: settings, companies and the history of sent documents. The
    /// connection string is the one named EFDbContext in the application's config; the schema is
    /// created the first time a context is made.
    /// </summary>
    public class EFDbContext : DbContext
    {
        private static bool schemaCreated;

        public EFDbContext()
        {
            if (!schemaCreated)
            {
                Database.EnsureCreated();
                schemaCreated = true;
            }
        }

        public DbSet<Configuracion> Configuraciones { get; set; }

        public DbSet<Empresa> Empresas { get; set; }

        public DbSet<RegistroHistorial> HistorialFactura { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(ConfigurationManager.ConnectionStrings["EFDbContext"].ConnectionString);
        }
    }
}
