/*
 * Represents one line item of the SO addenda, built from an invoice item. The constructor copies
 * the quantity and sets six placeholder fields to "0.0". calcularCampos must run after TasaIva is
 * set, because it derives the line number, the rounded amount, the rounded unit price and the VAT
 * amount.
 */
using Model.Helpers;
using System;

namespace Model.Entities
{
    public class AddendaElementSO
    {
        public AddendaElementSO(InvoiceItem invoiceItem)
        {
            InvoiceItem = invoiceItem;
            Disponible1 = "0.0";
            Disponible2 = "0.0";
            Disponible3 = "0.0";
            Disponible4 = "0.0";
            Disponible5 = "0.0";
            Disponible6 = "0.0";
            Unidades = invoiceItem.Cantidad;
        }

        public void calcularCampos(int index)
        {

            NumeroLinea = calcularNumeroLinea(index);
            Importe = Math.Round(this.InvoiceItem.Importe, 2);
            PrecioUnitario = Math.Round(this.InvoiceItem.PrecioUnitario, 2);
            // Uses the already rounded Importe, so TasaIva must hold a percent before this call; a
            // TasaIva of 0 gives a VAT of 0.
            ImporteIva = Math.Round(this.Importe * (TasaIva / 100), 2);
        }

        /// <summary>
        /// Multiplies the index by ten and left-pads the result with zeros to four digits. Index 3
        /// gives "0030"; index 1000 gives "10000", which is left unpadded.
        /// </summary>
        private string calcularNumeroLinea(int index)
        {
            int i = index * 10;
            String numeroLinea = i.ToString();

            for (int j = numeroLinea.Length; j < 4; j++)
            {
                numeroLinea = "0" + numeroLinea;
            }

            return numeroLinea;
        }

        public InvoiceItem InvoiceItem { get; set; }

        public string NumeroLinea { get; set; }

        public string NumeroEntrada { get; set; }

        public string CuentaPuente { get; set; }

        public decimal Unidades { get; set; }

        public decimal PrecioUnitario { get; set; }

        public decimal Importe { get; set; }

        public string UnidadMedida { get; set; }

        public decimal TasaIva { get; set; }

        public decimal ImporteIva { get; set; }

        public string Disponible1 { get; set; }

        public string Disponible2 { get; set; }

        public string Disponible3 { get; set; }

        public string Disponible4 { get; set; }

        public string Disponible5 { get; set; }

        public string Disponible6 { get; set; }

    }
}
