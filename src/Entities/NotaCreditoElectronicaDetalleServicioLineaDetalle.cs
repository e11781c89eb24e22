/*
 * One credit-note line in the credit-note namespace. Unlike the invoice line, it has no
 * MontoDescuento or NaturalezaDescuento, so this class cannot state a discount per line. A null
 * Codigo or Impuesto is left out of the XML.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaCreditoElectronica")]
    public class NotaCreditoElectronicaDetalleServicioLineaDetalle
    {
        public int NumeroLinea { get; set; }

        public NotaCreditoElectronicaDetalleServicioLineaDetalleCodigo Codigo { get; set; }

        public decimal Cantidad { get; set; }

        public string UnidadMedida { get; set; }

        public string Detalle { get; set; }

        public decimal PrecioUnitario { get; set; }

        public decimal MontoTotal { get; set; }

        public decimal SubTotal { get; set; }

        public NotaCreditoElectronicaDetalleServicioLineaDetalleImpuesto Impuesto { get; set; }

        public decimal MontoTotalLinea { get; set; }
    }
}
