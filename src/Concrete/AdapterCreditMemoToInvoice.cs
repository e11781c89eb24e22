/*
 * Turns a credit memo into an Invoice so code written for invoices can handle it. convert copies
 * the matching fields one by one onto a new object, then marks it as a credit note through Tipo
 * and a fixed document name.
 */
using Model.Entities;

namespace Model.Concrete
{
    public class AdapterCreditMemoToInvoice
    {
        public static Invoice convert(CreditMemo creditMemo) {
            Invoice invoice = new Invoice();
            invoice.Items = creditMemo.Items;
            invoice.RefNumber = creditMemo.RefNumber;
            invoice.Memo = creditMemo.Memo;
            invoice.TxnDate = creditMemo.TxnDate;
            invoice.Moneda = creditMemo.Moneda;
            invoice.Total = creditMemo.Total;
            invoice.Subtotal = creditMemo.Subtotal;
            invoice.Iva = creditMemo.Iva;
            invoice.CustomerRef = creditMemo.CustomerRef;
            invoice.OrdenCompra = creditMemo.OrdenCompra;
            invoice.OrdenVenta = creditMemo.OrdenVenta;
            invoice.TipoCFDI = creditMemo.TipoCFDI;
            // Tipo and NombreDocumento are the only values not taken from the memo; any Invoice
            // member not set here keeps its default.
            invoice.Tipo = TipoInvoice.notaCredito;
            invoice.NombreDocumento = "Nota de credito";
            invoice.TxnID = creditMemo.TxnID;
            return invoice;
        }
    }
}
