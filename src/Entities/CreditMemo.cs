/*
 * Holds a QuickBooks credit memo in plain types, with the lines as InvoiceItem entries and the
 * header amounts as decimals. Compared with Invoice, it adds a Descuento amount and lacks
 * PorcentajeIVA, FechaOrdenCompra, Tipo, NombreDocumento, Template and Rfc. Unset dates hold
 * DateTime.MinValue, and Items stays null until a list is assigned.
 */
using System;
using System.Collections.Generic;

namespace Model.Entities
{
    /// <summary>
    /// Credit memo read from QuickBooks, with the custom fields it carries.
    /// </summary>
    public class CreditMemo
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

        public decimal Descuento { get; set; }

        public string CustomerRef { get; set; }

        public string OrdenCompra { get; set; }

        public string OrdenVenta { get; set; }

        public string TipoCFDI { get; set; }

        public string TxnID { get; set; }

        public string Terminos { get; set; }

        public string ShipMethod { get; set; }

        public string TipoId { get; set; }

        public string MedioPago { get; set; }

        public DateTime FechaRecepcion { get; set; }

        public string NoProveedor { get; set; }

        public string NoRecibo { get; set; }
    }
}
