/*
 * Holds the header fields of the SO addenda, all as strings. The constructor sets nothing, so
 * every field stays null until assigned, unlike the GF header, which defaults to empty strings.
 */
using Model.Helpers;

namespace Model.Entities
{
    public class AddendaHeaderSO
    {
        public AddendaHeaderSO()
        {

        }

        public string TipoDocumento { get; set; }

        public string NumeroOrden { get; set; }

        public string NumeroProveedor { get; set; }

        public string FctConv { get; set; }

        public string Moneda { get; set; }

        public string ImporteRetencion { get; set; }

        public string ImporteTotal { get; set; }

        public string Email { get; set; }

        public string Disponible1 { get; set; }

        public string Disponible2 { get; set; }

        public string Disponible3 { get; set; }

        public string Disponible4 { get; set; }

        public string Observaciones { get; set; }
    }
}
