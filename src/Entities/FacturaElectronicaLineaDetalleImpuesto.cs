/*
 * The tax of one line. crearFactura sets Codigo to 1, Tarifa to the invoice percentage and Monto
 * to the item's tax.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaLineaDetalleImpuesto
    {
        public byte Codigo { get; set; }

        public decimal Tarifa { get; set; }

        public decimal Monto { get; set; }
    }
}
