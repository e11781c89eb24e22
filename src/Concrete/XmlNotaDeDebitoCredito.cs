using Model.Entities;
using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Writes a debit note: the same content as the invoice, under the debit note's root and
    /// namespace.
    /// </summary>
    public class XmlNotaDeDebitoCredito
    {
        private XNamespace namespaceND = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/notaDebitoElectronica";

        public XElement createXml(FacturaElectronica factura)
        {
            var xmlFactura = new XmlFacturaElectronica();
            xmlFactura.nameSpace.namespaceFE = namespaceND;
            xmlFactura.nameSpace.schemaLocation = namespaceND.NamespaceName + " NotaDebitoElectronica_V4.2.xsd";
            XElement notaDebito = xmlFactura.createXml(factura);
            notaDebito.Name = namespaceND + "NotaDebitoElectronica";
            return notaDebito;
        }
    }
}
