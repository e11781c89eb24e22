/*
 * Payment terms for a document, with isValid acting as a null check on the required fields.
 */
namespace Model.Entities
{
    public class Pago
    {
        public int PagoId { get; set; }
        public string NumeroCuenta { get; set; }
        public decimal TipoCambio { get; set; }
        public string FormaPago { get; set; }
        public string MetodoPago { get; set; }        
        public string ClaveMetodoPago { get; set; }
        public string CondicionPago { get; set; }
        public string Moneda { get; set; }

        public bool isValid()
        {
            bool v = true;
            // Empty strings pass this check, and NumeroCuenta, MetodoPago and TipoCambio are not
            // checked at all.
            if (    this.FormaPago == null ||
                    ClaveMetodoPago == null ||
                    this.CondicionPago == null ||
                    this.Moneda == null)
            {
                v = false;
            }
            return v;
        }
    }
}
