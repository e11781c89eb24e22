/*
 * Collects one exchange's sent JSON, raw JSON reply, parsed XML reply and two invoice status
 * strings.
 */
namespace Model.Entities
{
    using Newtonsoft.Json;

    public class RespuestasFacturacion
    {
        public string JsonEnvio { get; set; }

        public string JsonRespuesta { get; set; }

        public System.Xml.XmlDocument XmlRespuesta { get; set; }

        public string EstadoFactura { get; set; }

        public string EstatusFactura { get; set; }

    }
}
