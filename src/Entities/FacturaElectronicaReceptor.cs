/*
 * The receiver block. Unlike the issuer it has no Telefono, and crearFactura leaves
 * CorreoElectronico null, which XmlSerializer then omits.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaReceptor
    {
        public string Nombre { get; set; }

        public FacturaElectronicaIdentificacion Identificacion { get; set; }

        public FacturaElectronicaUbicacion Ubicacion { get; set; }

        public string CorreoElectronico { get; set; }
    }
}
