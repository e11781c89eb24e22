namespace Model.Entities
{
    /// <summary>
    /// The resolution that requires electronic documents; it starts with the one in force.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaNormativa
    {
        public FacturaElectronicaNormativa()
        {
            NumeroResolucion = "DGT-R-48-2016";
            FechaResolucion = "07-10-2016 01:00:00";
        }

        public string NumeroResolucion { get; set; }

        public string FechaResolucion { get; set; }
    }
}
