namespace Model.Entities
{
    /// <summary>
    /// Identification of the issuer or the receiver of a credit note.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaIdentificacion
    {
        public string Tipo { get; set; }

        public string Numero { get; set; }
    }
}
