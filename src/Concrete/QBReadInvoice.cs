/*
 * Turns a QuickBooks invoice query result into an Invoice entity. Header fields go through the
 * QBConversorType converters, and named custom fields are matched onto extra properties by
 * setValue. getInvoicesItems reads the lines with readInvoiceItems and keeps only lines with a
 * real description and a non-zero amount. Unlike the credit-memo reader, the header read has no
 * try block, so a failure there reaches the caller, while each line read catches its own errors.
 */
using Model.Entities;
using Interop.QBFC13;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace Model.Concrete
{
    public class QBReadInvoice
    {
        public static Invoice readInvoiceFromInvoiceRet(IInvoiceRet invoiceRet)
        {
            var invoice = new Invoice();
            invoiceRet.SalesTaxTotal.GetValue();
            invoice.Template = invoiceRet.TemplateRef?.FullName?.GetValue() ?? "";
            invoice.RefNumber = QBConversorType.parseToString(invoiceRet.RefNumber);
            invoice.TxnDate = QBConversorType.parseToDate(invoiceRet.TxnDate);
            invoice.Memo = QBConversorType.parseToString(invoiceRet.Memo);
            invoice.Rfc = "";
            invoice.CustomerRef = QBConversorType.parseToString(invoiceRet.CustomerRef.FullName);
            invoice.TipoCambio = QBConversorType.parseToDouble(invoiceRet.ExchangeRate);
            // Currency is inferred from the exchange rate: exactly 1 gives "CRC", and anything
            // else, e.g. 540.5, gives "USD".
            invoice.Moneda = invoice.TipoCambio == 1 ? "CRC" : "USD";
            invoice.Subtotal = QBConversorType.parseToDouble(invoiceRet.Subtotal);
            invoice.Iva = QBConversorType.parseToDouble(invoiceRet.SalesTaxTotal);
            // The total is computed, not read: a subtotal of 100 with tax of 13 gives 113.
            invoice.Total = invoice.Subtotal + invoice.Iva;
            invoice.TxnID = QBConversorType.parseToString(invoiceRet.TxnID);
            invoice.OrdenCompra = QBConversorType.parseToString(invoiceRet.PONumber);
            invoice.FechaOrdenCompra = QBConversorType.parseToDate(invoiceRet.DueDate);
            invoice.OrdenVenta = "N/D";
            invoice.PorcentajeIVA = QBConversorType.parseToDouble(invoiceRet.SalesTaxPercentage);
            invoice.Terminos = QBConversorType.parseToString(invoiceRet.TermsRef?.FullName) ?? "";
            invoice.ShipMethod = QBConversorType.parseToString(invoiceRet.ShipMethodRef?.FullName) ?? "";


            // With no custom-field list, Count is null and the lifted comparison i < null is
            // false, so the loop body never runs.
            for (int i = 0; i < invoiceRet.DataExtRetList?.Count; i++)
            {
                string nombre = invoiceRet.DataExtRetList.GetAt(i).DataExtName.GetValue().ToString();
                string value = invoiceRet.DataExtRetList.GetAt(i).DataExtValue.GetValue().ToString();
                setValue(invoice, nombre, value);
            }

            invoice.Items = getInvoicesItems(invoiceRet.ORInvoiceLineRetList);




            return invoice;
        }

        /// <summary>
        /// Uses the same five-name mapping as the credit-memo reader, but "FECHA OC" goes through
        /// getDate's month-day-year split. Unknown names change nothing, and a repeated name
        /// overwrites the earlier one.
        /// </summary>
        private static void setValue(Invoice invoice, string name, string value)
        {
            switch (name)
            {
                case "TIPO DE ID":
                    invoice.TipoId = value;
                    break;
                case "MEDIO DE PAGO":
                    invoice.MedioPago = value;
                    break;
                case "FECHA OC":
                    invoice.FechaRecepcion = getDate(value);
                    break;
                case "NO PROVEEDOR":
                    invoice.NoProveedor = value;
                    break;
                case "NO RECIBO":
                    invoice.NoRecibo = value;
                    break;
            }
        }

        /// <summary>
        /// Reads "MM-dd-yyyy" style text: the first part is the month, the second the day and the
        /// third the year, and any extra parts are ignored. Text with fewer than three parts
        /// returns the current time. A part that does not parse becomes 0, or a month such as 13 is
        /// out of range; either way the DateTime constructor throws, and the catch also returns the
        /// current time.
        /// </summary>
        private static DateTime getDate(string value)
        {
            DateTime date = DateTime.Now;
            try
            {
                string[] dateParts = value.Split(new char[] { '-' });
                if (dateParts.Length >= 3)
                {

                    string sYear = dateParts.ElementAt(2);
                    string sMonth = dateParts.ElementAt(0);
                    string sDay = dateParts.ElementAt(1);

                    int year = 2018;
                    int month = 1;
                    int day = 29;

                    int.TryParse(sYear, out year);
                    int.TryParse(sMonth, out month);
                    int.TryParse(sDay, out day);

                    date = new DateTime(year, month, day);
                }
            }
            catch(Exception err)
            {
                Console.WriteLine($"Error: {err}");
            }

            return date;
        }

        /// <summary>
        /// Public, and returns null rather than an empty list when the invoice has no line list.
        /// </summary>
        public static List<InvoiceItem> getInvoicesItems(IORInvoiceLineRetList invoiceRetList)
        {
            List<InvoiceItem> items = null;
            if (invoiceRetList != null)
            {
                items = new List<InvoiceItem>();
                for (int i = 0; i < invoiceRetList.Count; i++)
                {
                    IORInvoiceLineRet invoiceRet = invoiceRetList.GetAt(i);
                    var invoiceItem = readInvoiceItems(invoiceRet);
                    // Keeps a line only when its description is non-empty and not "subtotal" in
                    // any casing, and its amount is non-zero; e.g. a "Subtotal" line of 500, or a
                    // described line of 0, is dropped.
                    if (!isEmptyOrSubtotal(invoiceItem.Concepto)
                        && invoiceItem.Importe != 0)
                    {
                        items.Add(invoiceItem);
                    }
                }
            }

            return items;
        }
        private static bool isEmptyOrSubtotal(string concepto)
        {
            bool isEmpty = string.IsNullOrEmpty(concepto);
            bool isSubtotal = !isEmpty && concepto.ToLower().Equals("subtotal");

            return isEmpty || isSubtotal;
        }

        /// <summary>
        /// Returns a blank InvoiceItem when the entry has no InvoiceLineRet. If a conversion
        /// throws, the error goes to the console and the item is returned with only the fields set
        /// before the failure.
        /// </summary>
        private static InvoiceItem readInvoiceItems(IORInvoiceLineRet invoiceRet)
        {
            var invoiceItem = new InvoiceItem();
            if (invoiceRet != null && invoiceRet.InvoiceLineRet != null)
            {
                try
                {
                    invoiceItem.Cantidad = QBConversorType.parseToDouble( invoiceRet.InvoiceLineRet.Quantity);
                    invoiceItem.Unidad = QBConversorType.parseToString(invoiceRet.InvoiceLineRet.UnitOfMeasure);
                    invoiceItem.Concepto = QBConversorType.parseToString(invoiceRet.InvoiceLineRet.Desc);
                    invoiceItem.PrecioUnitario = QBConversorType.parseToDouble(invoiceRet.InvoiceLineRet.ORRate?.Rate);
                    invoiceItem.Importe = QBConversorType.parseToDouble(invoiceRet.InvoiceLineRet.Amount);                    
                    invoiceItem.QuickBookID = QBConversorType.parseToString(invoiceRet.InvoiceLineRet?.ItemRef?.FullName);
                    invoiceItem.MontoImpuesto = QBConversorType.parseToDouble(invoiceRet.InvoiceLineRet?.TaxAmount);
                    // Unlike the other fields, the tax code is read straight from the QBFC value,
                    // with "" when any link in the chain is null.
                    invoiceItem.SalesTaxCode = invoiceRet.InvoiceLineRet?.SalesTaxCodeRef?.FullName?.GetValue() ?? "";
                    Console.WriteLine($"Monto Impuesto: {invoiceItem.MontoImpuesto}");
                    Console.WriteLine($"Sales tax code: {invoiceItem.SalesTaxCode}");
                    Console.WriteLine($"Tarifa: {invoiceItem.Tarifa}");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }

            return invoiceItem;
        }

    }
}
