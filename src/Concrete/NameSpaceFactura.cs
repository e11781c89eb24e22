using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Namespaces of the electronic invoice (v4.2). XmlFacturaElectronica writes every element in
    /// namespaceFE, so changing it moves the whole document to another schema.
    /// </summary>
    public class NameSpaceFactura
    {
        public XNamespace namespaceFE = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica";
        public XNamespace ds = "http://www.w3.org/2000/09/xmldsig#";
        public XNamespace xsd = "http://www.w3.org/2001/XMLSchema";
        public XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public string schemaLocation = "https://tribunet.hacienda.go.cr/docs/esquemas/2017/v4.2/facturaElectronica FacturaElectronica_V4.2.xsd";
    }
}
