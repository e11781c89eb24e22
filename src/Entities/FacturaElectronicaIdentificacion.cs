namespace Model.Entities
{
    /// <summary>
    /// Identification of the issuer or the receiver: Tipo is the two-digit type code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaIdentificacion
    {
        public string Tipo { get; set; }

        public string Numero { get; set; }
    }
}
