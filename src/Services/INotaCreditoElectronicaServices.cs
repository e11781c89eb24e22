/*
 * Defines the contract for credit notes built from a CreditMemo; unlike the invoice contract, it
 * has no debit-note flag and no separate signing method.
 */
using Model.Entities;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Model.Services
{
    /// <summary>
    /// Issues credit notes and queries their status.
    /// </summary>
    public interface INotaCreditoElectronicaServices
    {
        string LogErrores { get; set; }
        Task<bool> Consultar(RegistroHistorial registroHistorial);
        Task<RegistroHistorial> Facturar(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo);
        /// <summary>
        /// includeSign defaults to false, so the XML is unsigned unless the caller asks for a
        /// signature.
        /// </summary>
        XDocument BuildXml(NotaCreditoElectronica notaCreditoElectronica, CreditMemo creditMemo, bool includeSign = false);
    }
}
