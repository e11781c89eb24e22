/*
 * Defines the JSON shape for submitting a document: a key, a date, issuer and receiver
 * identification objects, and the comprobante XML as a string. Newtonsoft.Json maps each property
 * by its JsonProperty name, so renaming a C# property leaves the wire name unchanged. sinReceptor
 * has no JsonProperty and is written under its own name.
 */
using Newtonsoft.Json;

namespace Model.Entities
{
    public class Recepcion
    {
        [JsonProperty("clave")]
        public string clave { get; set; }

        [JsonProperty("fecha")]
        public string fecha { get; set; }

        [JsonProperty("emisor")]
        public Emisor emisor { get; set; }

        [JsonProperty("receptor")]
        public Receptor receptor { get; set; }

        [JsonProperty("comprobanteXml")]
        public string comprobanteXml { get; set; }
    }

    public class Emisor
    {
        [JsonProperty("TipoIdentificacion")]
        public string TipoIdentificacion { get; set; }

        [JsonProperty("numeroIdentificacion")]
        public string numeroIdentificacion { get; set; }
    }

    public class Receptor
    {
        [JsonProperty("TipoIdentificacion")]
        public string TipoIdentificacion { get; set; }

        [JsonProperty("numeroIdentificacion")]
        public string numeroIdentificacion { get; set; }

        /// <summary>
        /// Verdadero o falso si se le envio un receptor o no
        /// </summary>
        public bool sinReceptor { get; set; }
    }

}
