/*
 * Aggregates the GF addenda: a header with defaults, one element per invoice item and a totals
 * block. createElements appends rather than replaces, so a second call duplicates the elements;
 * createTotales replaces Totales each time.
 */
using System.Collections.Generic;

namespace Model.Entities
{
    public class AddendaGF
    {

        public AddendaGF()
        {
            Header = new AddendaHeaderGF();
            Elements = new List<AddendaElementGF>();
        }

        public void createElements(Invoice invoice)
        {
            foreach(var invoiceItem in invoice.Items)
            {
                var element = new AddendaElementGF(invoiceItem, invoice.PorcentajeIVA);
                Elements.Add(element);
            }
        }

        public void createTotales(Invoice invoice)
        {
            Totales = new AddendaTotalsGF(invoice); 
        }


        public AddendaHeaderGF Header { get; set; }

        public List<AddendaElementGF> Elements { get; set; }

        public AddendaTotalsGF Totales { get; set; }
    }
}
