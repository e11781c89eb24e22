/*
 * Converts between text and Base64 using UTF-8, and can parse decoded Base64 directly into an
 * XmlDocument.
 */
using System;
using System.Text;
using System.Xml;
namespace Model.Concrete
{
    public class Codificador
    {
        public static XmlDocument DecodeBase64ToXML(string valor)
        {
            // Invalid Base64 throws FormatException, and a null input throws
            // ArgumentNullException.
            byte[] data = Convert.FromBase64String(valor);
            string decodedString = System.Text.Encoding.UTF8.GetString(data);
            XmlDocument resp = new XmlDocument();
            // With no resolver set, external DTDs and entities are not fetched during parsing.
            resp.XmlResolver = null;
            resp.LoadXml(decodedString);
            return resp;
        }
        public static string DecodeBase64ToString(string valor)
        {
            byte[] data = Convert.FromBase64String(valor);
            string decodedString = System.Text.Encoding.UTF8.GetString(data);
            return decodedString;
        }
        public static string EncodeStrToBase64(string valor)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(valor);
            return Convert.ToBase64String(plainTextBytes);
        }
    }
}
