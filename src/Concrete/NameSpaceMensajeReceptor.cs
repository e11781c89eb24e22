/*
 * Holds the XML namespaces that a receptor message is written with: the message's own schema and
 * the two W3C XML Schema ones.
 */
using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Namespaces of the receptor message (v4.2).
    /// </summary>
    public class NameSpaceMensajeReceptor
    {
        public XNamespace namespaceMR = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/mensajeReceptor";
        public XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public XNamespace xs = "http://www.w3.org/2001/XMLSchema";
    }
}
