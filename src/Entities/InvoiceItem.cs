/*
 * One QuickBooks line in decimals. crearFactura maps Cantidad, Unidad, Concepto, PrecioUnitario,
 * Importe and MontoImpuesto onto a detail line; it does not read Tarifa, SalesTaxCode, QuickBookID
 * or InvoiceItemId.
 */
namespace Model.Entities
{
    /// <summary>
    /// One invoice or credit memo line read from QuickBooks.
    /// </summary>
    public class InvoiceItem
    {
        public int InvoiceItemId { get; set; }

        public decimal Cantidad { get; set; }

        public string Unidad { get; set; }

        public string Concepto { get; set; }

        public decimal PrecioUnitario { get; set; }

        public decimal Importe { get; set; }

        public string QuickBookID { get; set; }

        public decimal MontoImpuesto { get; set; }

        public decimal Tarifa { get; set; }

        public string SalesTaxCode { get; set; }
    }
}
