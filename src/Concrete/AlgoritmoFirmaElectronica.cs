/*
 * Signs an XML document with an enveloped XAdES signature, using the FirmaXadesNet library and a
 * certificate file. The document is given once to the constructor. firmar takes a certificate path
 * and password and returns a new signed XDocument, leaving the stored one unchanged.
 */
using FirmaXadesNet;
using FirmaXadesNet.Crypto;
using FirmaXadesNet.Signature.Parameters;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Model.Concrete
{
    public class AlgoritmoFirmaElectronica
    {
        private XDocument document;

        public AlgoritmoFirmaElectronica(XDocument document)
        {
            this.document = document;
        }

        public XDocument firmar(string pathCertificado, string password)
        {
            XDocument xmlFirmado = null;
            // A wrong path or password throws here, before any signing starts; MachineKeySet puts
            // the private key in the machine key store instead of the user profile.
            X509Certificate2 certificado = new X509Certificate2(pathCertificado, password, X509KeyStorageFlags.MachineKeySet);
            XadesService xadesService = new XadesService();
            SignatureParameters parametros = new SignatureParameters();
            // The signature declares a fixed policy identifier and hash, and uses SHA-512 for the
            // policy digest, the data digest and the RSA signature.
            parametros.SignaturePolicyInfo = new SignaturePolicyInfo();
            parametros.SignaturePolicyInfo.PolicyIdentifier = "https://www.hacienda.go.cr/ATV/ComprobanteElectronico/docs/esquemas/2016/v4.2/DGT_R_51_2016_Resolucion_de_Obligatoriedad_para_el_Uso_de_los_Comprobantes_Electronicos_V4.2.pdf";
            parametros.SignaturePolicyInfo.PolicyHash = "NmI5Njk1ZThkNzI0MmIzMGJmZDAyNDc4YjUwNzkzODM2NTBiOWUxNTBkMmI2YjgzYzZjM2I5NTZlNDQ4OWQzMQ==";
            parametros.SignatureMethod = SignatureMethod.RSAwithSHA512;
            parametros.SignaturePolicyInfo.PolicyDigestAlgorithm = DigestMethod.SHA512;
            parametros.SignaturePackaging = SignaturePackaging.ENVELOPED;
            parametros.DataFormat = new DataFormat();
            parametros.DigestMethod = DigestMethod.SHA512;
            parametros.Signer = new FirmaXadesNet.Crypto.Signer(certificado);
            using (var stream = new MemoryStream())
            {
                this.document.Save(stream);
                // Rewinding is required; otherwise Sign would read from the end of the stream and
                // see no content.
                stream.Position = 0;
                var doc = xadesService.Sign(stream, parametros);
                using (var signedStream = new MemoryStream())
                {
                    doc.Save(signedStream);
                    signedStream.Position = 0;
                    // PreserveWhitespace keeps the signed content exactly as it was; reformatting
                    // its whitespace would change data covered by the signature digest.
                    xmlFirmado = XDocument.Load(signedStream, LoadOptions.PreserveWhitespace);
                }
            }
                
            return xmlFirmado;
        }
    }
}
