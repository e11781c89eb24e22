/*
 * Holds a location as four byte codes plus free-text directions, which XmlSerializer maps to an
 * anonymous type in the credit-note schema's namespace.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaUbicacion
    {
        public byte Provincia { get; set; }

        public byte Canton { get; set; }

        public byte Distrito { get; set; }

        public byte Barrio { get; set; }

        public string OtrasSenas { get; set; }
    }
}
