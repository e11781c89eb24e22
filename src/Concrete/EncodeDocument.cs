using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Model.Concrete
{
    /// <summary>
    /// Turns a document into the text that is kept and the Base64 that is sent.
    /// </summary>
    public class EncodeDocument
    {
        /// <summary>
        /// The document's text with a UTF-8 declaration, written as it stands: re-indenting a
        /// signed document would break its signature.
        /// </summary>
        public string parseToUtf8(XDocument document)
        {
            using (var stream = new MemoryStream())
            {
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    document.Save(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public string parseBase64(string document)
        {
            return Codificador.EncodeStrToBase64(document);
        }
    }
}
