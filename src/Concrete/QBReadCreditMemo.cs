/*
 * Turns a QuickBooks credit-memo query result into a CreditMemo entity. Header fields are copied
 * through the QBConversorType converters, and named custom fields are matched onto extra
 * properties by setValue. getCreditMemoItems reads the line list, building each line with
 * readCreditMemoItem and dropping lines with no description, a "subtotal" description or a zero
 * amount. All of this runs inside one try block, so a failure part way through is written to the
 * console and the caller still gets back the partly filled CreditMemo instead of an exception.
 */
using Interop.QBFC13;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Model.Concrete
{
    public class QBReadCreditMemo
    {

        public static CreditMemo readCreditMemoFromCreditMemoRet(ICreditMemoRet creditMemoRet)
        {
            var creditMemo = new CreditMemo();
            try
            {
                creditMemo.RefNumber = QBConversorType.parseToString(creditMemoRet.RefNumber);
                creditMemo.Memo = QBConversorType.parseToString(creditMemoRet.Memo);
                creditMemo.TxnDate = QBConversorType.parseToDate(creditMemoRet.TxnDate);
                creditMemo.Total = QBConversorType.parseToDouble(creditMemoRet.TotalAmount);
                creditMemo.Subtotal = QBConversorType.parseToDouble(creditMemoRet.Subtotal);
                creditMemo.Iva = QBConversorType.parseToDouble(creditMemoRet.SalesTaxTotal);
                creditMemo.CustomerRef = QBConversorType.parseToString(creditMemoRet.CustomerRef?.FullName);
                creditMemo.OrdenCompra = QBConversorType.parseToString(creditMemoRet.PONumber);
                creditMemo.TipoCambio = QBConversorType.parseToDouble(creditMemoRet.ExchangeRate);
                // Currency is inferred from the exchange rate alone: a rate of exactly 1 means
                // colones ("CRC"), and any other value, e.g. 540.5, is taken as dollars ("USD").
                creditMemo.Moneda = creditMemo.TipoCambio == 1 ? "CRC" : "USD";
                creditMemo.OrdenVenta = "N/D";
                creditMemo.TxnID = QBConversorType.parseToString(creditMemoRet.TxnID);                
                creditMemo.Terminos = QBConversorType.parseToString(creditMemoRet.TermsRef?.FullName) ?? "";
                creditMemo.ShipMethod = QBConversorType.parseToString(creditMemoRet.ShipMethodRef?.FullName) ?? "";


                // The null test is part of the loop condition, so a result without custom fields
                // skips the loop. Each name/value pair goes to setValue, where unknown names are
                // ignored and a repeated name overwrites the earlier value.
                for (int i = 0; creditMemoRet.DataExtRetList != null && i < creditMemoRet.DataExtRetList.Count; i++)
                {
                    string nombre = creditMemoRet.DataExtRetList.GetAt(i).DataExtName.GetValue().ToString();
                    string value = creditMemoRet.DataExtRetList.GetAt(i).DataExtValue.GetValue().ToString();
                    setValue(creditMemo, nombre, value);
                }

                decimal descuentos = 0;
                creditMemo.Items = getCreditMemoItems(creditMemoRet.ORCreditMemoLineRetList, ref descuentos);
                creditMemo.Descuento = descuentos;
            }
            catch (Exception e)
            {
                Console.WriteLine("Leer CreditMemo : " + e.ToString());
            }

            return creditMemo;
        }

        /// <summary>
        /// Maps a custom-field name to a property by exact, case-sensitive match on the five names
        /// below; any other name falls through the switch and changes nothing.
        /// </summary>
        private static void setValue(CreditMemo creditMemo, string name, string value)
        {
            switch (name)
            {
                case "TIPO DE ID":
                    creditMemo.TipoId = value;
                    break;
                case "MEDIO DE PAGO":
                    creditMemo.MedioPago = value;
                    break;
                case "FECHA OC":
                    DateTime fechaRecepcion = DateTime.Now;
                    // Parsed by DateTime.TryParse under the current culture, unlike the invoice
                    // reader, which splits "FECHA OC" as month-day-year.
                    DateTime.TryParse(value, out fechaRecepcion);
                    creditMemo.FechaRecepcion = fechaRecepcion;
                    break;
                case "NO PROVEEDOR":
                    creditMemo.NoProveedor = value;
                    break;
                case "NO RECIBO":
                    creditMemo.NoRecibo = value;
                    break;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the result carries no line list, so callers must
        /// check for null before iterating.
        /// </summary>
        private static List<InvoiceItem> getCreditMemoItems(IORCreditMemoLineRetList oRCreditMemoLineRetList, ref decimal descuentos)
        {
            List<InvoiceItem> items = null;
            if (oRCreditMemoLineRetList != null)
            {
                items = new List<InvoiceItem>();
                for (int i = 0; i < oRCreditMemoLineRetList.Count; i++)
                {
                    IORCreditMemoLineRet creditMemoRet = oRCreditMemoLineRetList.GetAt(i);
                    var invoiceItem = readCreditMemoItem(creditMemoRet);
                    // A line is kept only with a non-empty description other than "subtotal" and a
                    // non-zero amount; e.g. a "SubTotal" line of 250, or a described line of 0, is
                    // dropped.
                    if (!isEmptyOrSubtotal(invoiceItem.Concepto)
                        && invoiceItem.Importe != 0)
                    {
                        items.Add(invoiceItem);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The text is lowercased before comparing, so "Subtotal", "SUBTOTAL" and "subtotal" all
        /// match; both null and "" count as empty.
        /// </summary>
        private static bool isEmptyOrSubtotal(string concepto)
        {
            bool isEmpty = string.IsNullOrEmpty(concepto);
            bool isSubtotal = !isEmpty && concepto.ToLower().Equals("subtotal");

            return isEmpty || isSubtotal;
        }

        private static InvoiceItem readCreditMemoItem(IORCreditMemoLineRet creditMemoRet)
        {
            // Every access goes through CreditMemoLineRet?., so an entry without that line object
            // passes null to the converters instead of throwing here.
            var invoiceItem = new InvoiceItem();
            invoiceItem.Cantidad = QBConversorType.parseToDouble(creditMemoRet.CreditMemoLineRet?.Quantity);
            invoiceItem.Unidad = QBConversorType.parseToString(creditMemoRet.CreditMemoLineRet?.UnitOfMeasure);
            invoiceItem.Concepto = QBConversorType.parseToString(creditMemoRet.CreditMemoLineRet?.Desc);
            invoiceItem.PrecioUnitario = QBConversorType.parseToDouble(creditMemoRet.CreditMemoLineRet?.ORRate?.Rate);
            invoiceItem.Importe = QBConversorType.parseToDouble(creditMemoRet.CreditMemoLineRet?.Amount);
            invoiceItem.QuickBookID = QBConversorType.parseToString(creditMemoRet.CreditMemoLineRet?.ItemRef?.FullName);
            invoiceItem.MontoImpuesto = QBConversorType.parseToDouble(creditMemoRet.CreditMemoLineRet?.TaxAmount);
            invoiceItem.SalesTaxCode = QBConversorType.parseToString(creditMemoRet.CreditMemoLineRet?.SalesTaxCodeRef?.FullName);
            return invoiceItem;
        }
    }
}
