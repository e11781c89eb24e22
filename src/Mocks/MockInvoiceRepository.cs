/*
 * In-memory IInvoiceRepository seeded with two invoices, for Customer 1 and Customer 2, holding
 * two and three identical test items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Abstract;
using Model.Entities;

namespace Model.Mocks
{
    public class MockInvoiceRepository : IInvoiceRepository
    {
        /// <summary>
        /// Public field, so outside code can change the list that both getters return.
        /// </summary>
        public List<Invoice> invoices;

        public MockInvoiceRepository()
        {
            invoices = new List<Invoice>();

            invoices.Add(new Invoice { CustomerRef = "Customer 1", Items = createItems(2) });
            invoices.Add(new Invoice { CustomerRef = "Customer 2", Items = createItems(3) });
        }

        private List<InvoiceItem> createItems(int numeroDeItems)
        {
            List<InvoiceItem> items = new List<InvoiceItem>();
            for (int i = 0; i < numeroDeItems; i++)
            {
                // Each item has quantity 1, unit price 3 and Importe 3, and every item shares
                // InvoiceItemId 1, so that id does not tell items apart.
                items.Add(new InvoiceItem { Cantidad=1,Concepto="Producto de prueba",Importe=3,PrecioUnitario=3,Unidad="H87",InvoiceItemId=1,QuickBookID="MMDAMMMHT" });
            }

            return items;
        }

        public IEnumerable<Invoice> Invoices
        {
            get { return invoices; }
        }


        /// <summary>
        /// Ignores both dates and returns every stored invoice.
        /// </summary>
        public IEnumerable<Invoice> InvoicesByDate(DateTime from, DateTime to)
        {
            return invoices;
        }
    }
}
