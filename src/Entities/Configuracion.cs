/*
 * Holds program settings as a database row keyed by ConfiguracionId. Program replaces only
 * UrlFacturacion at startup, taking it from the app settings; the other properties stay as stored.
 */
namespace Model.Entities
{
    /// <summary>
    /// Program settings stored in the database.
    /// </summary>
    public class Configuracion
    {
        public int ConfiguracionId { get; set; }

        public bool Produccion { get; set; }

        public string NameEmail { get; set; }

        public string UrlFacturacion { get; set; }

        public string CarpetaFactura { get; set; }

        public string CarpetaNotaDeCredito { get; set; }

        public string CarpetaNotaDeDebito { get; set; }

        public string InfoColones { get; set; }

        public string InfoDolares { get; set; }
    }
}
