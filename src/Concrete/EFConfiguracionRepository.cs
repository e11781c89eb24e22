/*
 * Loads and stores the single Configuracion row through Entity Framework and caches it in a static
 * field shared by all instances. The first getConfiguracion call reads the row, or creates it if
 * missing. Later calls return the cache without querying, and update refreshes that cache.
 */
using Model.Entities;
using System.Linq;

namespace Model.Concrete
{
    public class EFConfiguracionRepository : Abstract.IConfiguracionRepository
    {
        private EFDbContext context = new EFDbContext();
        /// <summary>
        /// Each repository instance has its own context, while this cached object is shared by
        /// every instance.
        /// </summary>
        private static  Configuracion config;
        public Configuracion getConfiguracion()
        {
            if (config == null) {
                config = context.Configuraciones.Where(c => c.ConfiguracionId > 0).FirstOrDefault();
                if (config == null) {
                    config = new Configuracion();
                    // When no row exists, a default one is inserted so later reads find it.
                    save(config);
                }
                // Reload refreshes the entity with its stored values, including any the database
                // set on insert.
                context.Entry(config).Reload();
            }

            return config;
        }
        public void save(Configuracion configuracion)
        {
            context.Configuraciones.Add(configuracion);
            context.SaveChanges();
        }
        public void update(Configuracion configuracion)
        {
            Configuracion dbEntry = context.Configuraciones.Where(
                c => c.ConfiguracionId == configuracion.ConfiguracionId).FirstOrDefault();
            // The row must exist; if no id matches, dbEntry is null and this line throws. Only the
            // fields listed below are written, and the others keep their stored values.
            dbEntry.Produccion = configuracion.Produccion;
            dbEntry.NameEmail = configuracion.NameEmail;
            dbEntry.UrlFacturacion = configuracion.UrlFacturacion;
            dbEntry.CarpetaFactura = configuracion.CarpetaFactura;
            dbEntry.CarpetaNotaDeCredito = configuracion.CarpetaNotaDeCredito;
            dbEntry.CarpetaNotaDeDebito = configuracion.CarpetaNotaDeDebito;
            dbEntry.InfoColones = configuracion.InfoColones;
            dbEntry.InfoDolares = configuracion.InfoDolares;
            context.SaveChanges();
            // The cache takes the caller's object, not the tracked dbEntry.
            config = configuracion;
        }
    }
}
