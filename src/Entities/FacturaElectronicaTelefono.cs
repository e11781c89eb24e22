/*
 * A phone with a ushort country code of up to 65535 and an int number without leading zeros.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaTelefono
    {
        public ushort CodigoPais { get; set; }

        public int NumTelefono { get; set; }
    }
}
