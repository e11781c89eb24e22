/*
 * Computes the totals block of the GF addenda from an invoice. The subtotal is the sum of the item
 * Importe values, rounded to two places and used for both TotalAmount and BaseAmount. The tax and
 * payable amounts are taken from the invoice's Iva and Total, not recomputed, so they can differ
 * from the per-line figures.
 */
using Model.Helpers;
using System;

namespace Model.Entities
{
    public class AddendaTotalsGF
    {

        public AddendaTotalsGF(Invoice invoice)
        {
            decimal subtotal = 0;
            // Items must not be null; an empty list gives a subtotal of 0.
            foreach (var item in invoice.Items)
            {
                subtotal = subtotal + item.Importe;
            }
            TotalAmount = Convert.ToString(Math.Round(subtotal,2));
            AllowanceOrChargeType = "Allowance";
            SpecialServicesType = "ABZ";
            TotalAllowanceAmount = "0";
            BaseAmount = Convert.ToString(Math.Round(subtotal,2));
            TipoTax = "";
            TaxPercentage = Convert.ToString(invoice.PorcentajeIVA);
            TaxAmount = Convert.ToString(Math.Round(invoice.Iva,2));
            TaxCategory = "";
            PayableAmount = Convert.ToString(Math.Round(invoice.Total,2));
        }

        public string TotalAmount { get; set; }

        public string BaseAmount { get; set; }

        public string AllowanceOrChargeType { get; set; }

        public string SpecialServicesType { get; set; }

        public string TotalAllowanceAmount { get; set; }

        public string TipoTax { get; set; }

        public string TaxPercentage { get; set; }

        public string TaxAmount { get; set; }

        public string TaxCategory { get; set; }

        public string PayableAmount { get; set; }
    }
}
