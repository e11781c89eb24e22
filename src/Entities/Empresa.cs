/*
 * Holds one issuing company as a database row keyed by EmpresaId. EFEmpresaCRRepository.update
 * copies every other property onto the stored row, so a property added here is not saved until
 * update copies it too. The three counters start at 0 unless set; Program seeds
 * NumeroComprobanteActual at 1.
 */
namespace Model.Entities
{
    /// <summary>
    /// The issuing company: identification, API credentials, certificate and document counters.
    /// </summary>
    public class Empresa
    {
        public int EmpresaId { get; set; }

        public string Numero { get; set; }

        public string Matriz { get; set; }

        public string CodigoPuntoVenta { get; set; }

        public string ApiUsuario { get; set; }

        public string ApiClave { get; set; }

        public string RutaCertificado { get; set; }

        public string PasswordCertificado { get; set; }

        public int NumeroComprobanteActual { get; set; }

        public int NumeroComprobanteActualCreditMemo { get; set; }

        public int NumeroComprobanteActualRecepcionDocumento { get; set; }
    }
}
