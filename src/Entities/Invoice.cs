/*
 * Holds a QuickBooks invoice in plain types, with header amounts as decimals, dates as DateTime
 * and lines as InvoiceItem entries. crearFactura reads Items, Moneda, TipoCambio, Subtotal, Iva,
 * Total, PorcentajeIVA, CustomerRef and MedioPago. PorcentajeIVA is one rate for the whole
 * invoice, and it goes onto every line even though each item has its own Tarifa. Unset dates hold
 * DateTime.MinValue, and Items stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>
    /// Invoice read from QuickBooks, with the custom fields it carries.
    /// </summary>
    public class Invoice
    {
        public List<InvoiceItem> Items { get; set; }

        public string RefNumber { get; set; }

        public string Memo { get; set; }

        public DateTime TxnDate { get; set; }

        public string Moneda { get; set; }

        public decimal Total { get; set; }

        public decimal Subtotal { get; set; }

        public decimal Iva { get; set; }

        public decimal TipoCambio { get; set; }

        public decimal PorcentajeIVA { get; set; }

        public string CustomerRef { get; set; }

        public string OrdenCompra { get; set; }

        public DateTime FechaOrdenCompra { get; set; }

        public string OrdenVenta { get; set; }

        public string TipoCFDI { get; set; }

        public TipoInvoice Tipo { get; set; }

        public string NombreDocumento { get; set; }

        public string TxnID { get; set; }

        public string Template { get; set; }

        public string Rfc { get; set; }

        public string Terminos { get; set; }

        public string ShipMethod { get; set; }

        public string TipoId { get; set; }

        public string MedioPago { get; set; }

        public DateTime FechaRecepcion { get; set; }

        public string NoProveedor { get; set; }

        public string NoRecibo { get; set; }
    }
}
