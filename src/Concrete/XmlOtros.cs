using Model.Entities;
using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Appends the Otros node, one OtroTexto per entry, at the end of a document's root.
    /// </summary>
    public class XmlOtros
    {
        public void appendOtros(XDocument document, FacturaElectronicaOtroTexto[] otros)
        {
            XNamespace ns = document.Root.Name.Namespace;
            XElement elementOtros = new XElement(ns + "Otros");
            foreach (var otroTexto in otros)
            {
                elementOtros.Add(new XElement(ns + "OtroTexto", new XAttribute("codigo", otroTexto.codigo), otroTexto.Value));
            }
            document.Root.Add(elementOtros);
        }
    }
}
