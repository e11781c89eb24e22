/*
 * One invoice line in the invoice namespace. crearFactura sets MontoTotal and SubTotal both to the
 * item amount and MontoTotalLinea to the amount plus tax. It leaves Codigo null, which is omitted,
 * and the discount fields at 0 and null; the zero MontoDescuento is still written because it is a
 * non-nullable decimal.
 */
namespace Model.Entities
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica")]
    public class FacturaElectronicaLineaDetalle
    {
        public int NumeroLinea { get; set; }

        public FacturaElectronicaLineaDetalleCodigo Codigo { get; set; }

        public decimal Cantidad { get; set; }

        public string UnidadMedida { get; set; }

        public string Detalle { get; set; }

        public decimal PrecioUnitario { get; set; }

        public decimal MontoTotal { get; set; }

        public decimal MontoDescuento { get; set; }

        public string NaturalezaDescuento { get; set; }

        public decimal SubTotal { get; set; }

        public FacturaElectronicaLineaDetalleImpuesto Impuesto { get; set; }

        public decimal MontoTotalLinea { get; set; }
    }
}
