/*
 * Builds a MensajeReceptor XML element from a MensajeReceptor entity. The constructor creates a
 * NameSpaceMensajeReceptor. Its values qualify every element name and fill the namespace
 * declarations on the root. createXml copies eight entity properties into child elements in a
 * fixed order.
 */
using Model.Entities;
using System.Xml.Linq;

namespace Model.Concrete
{
    public class XmlMensajeReceptor
    {
        /// <summary>
        /// Public and mutable, and createXml reads it on each call, so replacing it after
        /// construction changes the namespaces used by later calls.
        /// </summary>
        public NameSpaceMensajeReceptor nameSpace;

        public XmlMensajeReceptor()
        {
            nameSpace = new NameSpaceMensajeReceptor();
        }

        public XElement createXml(MensajeReceptor mensajeReceptor)
        {
            //Creamos el elemento raiz
            XElement root = new XElement(nameSpace.namespaceMR + "MensajeReceptor", new XAttribute("xmlns", nameSpace.namespaceMR), new XAttribute(XNamespace.Xmlns + "xsi", nameSpace.xsi), new XAttribute(XNamespace.Xmlns + "xs", nameSpace.xs));

            // Each property becomes element content as passed, and XElement turns it into text. A
            // null property gives an empty element rather than an omitted one.
            XElement clave = new XElement(nameSpace.namespaceMR + "Clave", mensajeReceptor.Clave);
            XElement numeroCedulaEmisor = new XElement(nameSpace.namespaceMR + "NumeroCedulaEmisor", mensajeReceptor.CedulaEmisor);
            XElement fechaEmisionDoc = new XElement(nameSpace.namespaceMR + "FechaEmisionDoc", mensajeReceptor.FechaEmision);
            XElement mensaje = new XElement(nameSpace.namespaceMR + "Mensaje", mensajeReceptor.Mensaje);
            XElement montoTotalImpuestos = new XElement(nameSpace.namespaceMR + "MontoTotalImpuestos", mensajeReceptor.MontoTotalImpuestos);
            XElement totalFactura = new XElement(nameSpace.namespaceMR + "TotalFactura", mensajeReceptor.Total);
            XElement numCedulaReceptor = new XElement(nameSpace.namespaceMR + "NumeroCedulaReceptor", mensajeReceptor.CedulaReceptor);
            XElement numeroConsecutivoReceptor = new XElement(nameSpace.namespaceMR + "NumeroConsecutivoReceptor", mensajeReceptor.NumeroConsecutivoReceptor);

            //Creamos el arbol xml con todos sus elementos
            root.Add(clave);
            root.Add(numeroCedulaEmisor);
            root.Add(fechaEmisionDoc);
            root.Add(mensaje);
            root.Add(montoTotalImpuestos);
            root.Add(totalFactura);
            root.Add(numCedulaReceptor);
            root.Add(numeroConsecutivoReceptor);

            // Returns a bare element with no XDocument or XML declaration, so the caller decides
            // how it is saved.
            return root;

        }
    }
}
