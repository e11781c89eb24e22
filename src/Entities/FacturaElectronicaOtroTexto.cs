namespace Model.Entities
{
    /// <summary>
    /// One free-text entry of the Otros node, tagged with its code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaOtroTexto
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codigo { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
