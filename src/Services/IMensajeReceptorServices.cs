using Model.Entities;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Model.Services
{
    /// <summary>
    /// Sends the receptor's acceptance or rejection of a received document.
    /// </summary>
    public interface IMensajeReceptorServices
    {
        string LogErrores { get; set; }
        Task<RegistroHistorial> Consultar(MensajeReceptor mensajeReceptor);
        XDocument BuildXml(MensajeReceptor mensajeReceptor, bool includeSign = true);
    }
}
