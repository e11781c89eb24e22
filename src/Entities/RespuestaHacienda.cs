/*
 * Receives a JSON status reply with a key, a date, a state indicator and response XML; the
 * hyphenated JSON names map to underscored properties.
 */
using Newtonsoft.Json;

namespace Model.Entities
{
    public class RespuestaHacienda
    {
        [JsonProperty("clave")]
        public string clave { get; set; }

        [JsonProperty("fecha")]

        public string fecha { get; set; }

        [JsonProperty("ind-estado")]
        public string ind_estado { get; set; }

        [JsonProperty("respuesta-xml")]
        public string respuesta_xml { get; set; }
    }
}
