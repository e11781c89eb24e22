/*
 * A plain customer record with five text fields and a numeric phone; an int NumTelefono keeps no
 * leading zeros.
 */
namespace Model.Entities
{
    /// <summary>
    /// Customer read from QuickBooks.
    /// </summary>
    public class Customer
    {
        public string Nombre { get; set; }

        public string CorreoElectronico { get; set; }

        public string AccountNo { get; set; }

        public string CustomerType { get; set; }

        public string OtrasSenas { get; set; }

        public int NumTelefono { get; set; }
    }
}
