/*
 * The credit-note receiver, which has no phone, like the invoice receiver. A null
 * CorreoElectronico or Ubicacion is left out of the serialized XML.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaReceptor
    {
        public string Nombre { get; set; }

        public NotaCreditoElectronicaIdentificacion Identificacion { get; set; }

        public NotaCreditoElectronicaUbicacion Ubicacion { get; set; }

        public string CorreoElectronico { get; set; }
    }
}
