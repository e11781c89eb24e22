/*
 * Aggregates the SO addenda: an empty header plus one element per invoice item. createElements
 * numbers items from 1 and sets each element's VAT rate from the invoice before calcularCampos. It
 * skips a null item list and appends on repeat calls.
 */
using System.Collections.Generic;

namespace Model.Entities
{
    public class AddendaSO
    {
        public AddendaSO()
        {
            Header = new AddendaHeaderSO();
            Elements = new List<AddendaElementSO>();
        }

        public void createElements(Invoice invoice)
        {
            if (invoice.Items != null)
            {
                int i = 1;
                foreach (var item in invoice.Items)
                {
                    AddendaElementSO element = new AddendaElementSO(item);
                    element.TasaIva = invoice.PorcentajeIVA;
                    element.calcularCampos(i++);
                    Elements.Add(element);
                }
            }

        }

        public AddendaHeaderSO Header { get; set; }

        public List<AddendaElementSO> Elements { get; set; }
    }
}
