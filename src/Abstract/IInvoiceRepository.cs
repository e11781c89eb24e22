/*
 * Contract offering Invoice entities through a property, and through a query that takes a from and
 * a to DateTime.
 */
using Model.Entities;
using System.Collections.Generic;

namespace Model.Abstract
{
    public interface IInvoiceRepository
    {
        System.Collections.Generic.IEnumerable<Invoice> Invoices { get; }
        System.Collections.Generic.IEnumerable<Invoice> InvoicesByDate(System.DateTime from, System.DateTime to);
    }
}
