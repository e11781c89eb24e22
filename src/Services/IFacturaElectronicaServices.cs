/*
 * Defines the contract for turning an invoice, or a debit note, into XML and sending it, and for
 * later checking its state through the RegistroHistorial that Facturar returns.
 */
using Model.Entities;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Model.Services
{
    /// <summary>
    /// Issues invoices and debit notes and queries their status.
    /// </summary>
    public interface IFacturaElectronicaServices
    {
        string LogErrores { get; set; }
        Task<bool> Consultar(RegistroHistorial registroHistorial);
        /// <summary>
        /// isNotaDebito defaults to false, so a caller that leaves it out issues a plain invoice.
        /// </summary>
        Task<RegistroHistorial> Facturar(FacturaElectronica facturaElectronica, Invoice invoice, bool isNotaDebito = false);
        /// <summary>
        /// includeSign defaults to false, so the XML comes back unsigned unless the caller asks for
        /// a signature.
        /// </summary>
        XDocument BuildXml(FacturaElectronica facturaElectronica, Invoice invoice, bool includeSign = false, bool isNotaDebito = false);
        XDocument signXml(XDocument xDocument);
    }
}
