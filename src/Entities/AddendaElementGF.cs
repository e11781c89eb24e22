/*
 * Builds one line-item element for the GF addenda from an invoice item and a VAT percentage, and
 * stores every value as a string. The constructor copies the item's identifier, unit, description,
 * quantity and unit price. It fills the remaining fields with fixed placeholders and derives the
 * tax and amount figures, each rounded to two decimals.
 */
using Model.Helpers;
using System;

namespace Model.Entities
{
    public class AddendaElementGF
    {

        public AddendaElementGF(InvoiceItem invoiceItem,decimal porcentajeIva)
        {
            InvoiceItem = invoiceItem;
            Gtin = "0000000000000";
            AlternateTradeItemIdentification = invoiceItem.QuickBookID;
            TradeItemLanguage = "";
            UnitOfMeasure = invoiceItem.Unidad;
            LongText = invoiceItem.Concepto;
            InvoicedQuantity = Convert.ToString(invoiceItem.Cantidad);
            CantidadAdicional = "";
            TipoUnidad = "";
            GrossPriceAmount = Convert.ToString(invoiceItem.PrecioUnitario);
            NetPriceAmount = Convert.ToString(invoiceItem.PrecioUnitario);
            TaxTypeDescription = "";
            NumeroReferencia = "";
            TaxPercentage = Convert.ToString(porcentajeIva);
            // Tax is quantity times unit price times the percentage over 100, rounded to two
            // places. For example, 3 units at 10.50 with 16 gives 31.50 × 0.16 = 5.04.
            // Convert.ToString uses the current culture, so that culture decides the decimal
            // separator.
            TaxAmount = Convert.ToString(Math.Round(invoiceItem.Cantidad * invoiceItem.PrecioUnitario * (porcentajeIva / 100), 2));
            TaxCategory = "";
            // Gross and net amounts are the same product, rounded to two places; no discount is
            // taken off here.
            GrossAmount = Convert.ToString(Math.Round(invoiceItem.Cantidad * invoiceItem.PrecioUnitario, 2));
            NetAmount = Convert.ToString(Math.Round(invoiceItem.Cantidad * invoiceItem.PrecioUnitario, 2));
            
        }
        public InvoiceItem InvoiceItem { get; set; }

        public string Gtin { get; set; }

        public string AlternateTradeItemIdentification { get; set; }

        public string TradeItemLanguage { get; set; }

        public string UnitOfMeasure { get; set; }

        public string LongText { get; set; }

        public string InvoicedQuantity { get; set; }

        public string CantidadAdicional { get; set; }

        public string TipoUnidad { get; set; }

        public string GrossPriceAmount { get; set; }

        public string NetPriceAmount { get; set; }

        public string TaxTypeDescription { get; set; }

        public string NumeroReferencia { get; set; }

        public string TaxPercentage { get; set; }

        public string TaxAmount { get; set; }

        public string TaxCategory { get; set; }

        public string GrossAmount { get; set; }

        public string NetAmount { get; set; }
    }
}
