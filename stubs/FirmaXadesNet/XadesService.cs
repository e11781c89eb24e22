// Stand-in for the FirmaXadesNet signing library, which is not served here. It signs for real
// with System.Security.Cryptography.Xml: an enveloped XML signature over the whole input
// document, appended as its last child, with the certificate in KeyInfo and XAdES signed
// properties (signing time, the signing certificate's digest, the signature policy) referenced
// from SignedInfo.
using FirmaXadesNet.Signature.Parameters;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace FirmaXadesNet
{
    public class SignatureDocument
    {
        private XmlDocument document;

        public SignatureDocument(XmlDocument document)
        {
            this.document = document;
        }

        /// <summary>Writes the signed document as it stands, without re-indenting it.</summary>
        public void Save(Stream output)
        {
            document.Save(output);
        }
    }

    public class XadesService
    {
        private const string XadesNamespace = "http://uri.etsi.org/01903/v1.3.2#";

        /// <summary>
        /// Always signs enveloped, reading only the signer's certificate, the signature and digest
        /// methods and the policy from the parameters; FirmaXadesNet chooses enveloped, enveloping
        /// or detached from the packaging its parameters carry.
        /// </summary>
        public SignatureDocument Sign(Stream input, SignatureParameters parameters)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.Load(input);
            X509Certificate2 certificate = parameters.Signer.Certificate;
            string id = Guid.NewGuid().ToString("N");

            var signedXml = new XadesSignedXml(document);
            signedXml.SigningKey = certificate.GetRSAPrivateKey();
            signedXml.Signature.Id = "Signature-" + id;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = parameters.SignatureMethod.URI;
            signedXml.AddObject(loadObject(createQualifyingProperties(document, id, certificate, parameters)));
            signedXml.AddReference(createReference("", null, parameters));
            signedXml.AddReference(createReference("#SignedProperties-" + id, "http://uri.etsi.org/01903#SignedProperties", parameters));
            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            return new SignatureDocument(document);
        }

        private static DataObject loadObject(XmlElement element)
        {
            var dataObject = new DataObject();
            dataObject.LoadXml(element);
            return dataObject;
        }

        private static Reference createReference(string uri, string type, SignatureParameters parameters)
        {
            var reference = new Reference(uri) { DigestMethod = parameters.DigestMethod.URI, Type = type };
            if (uri == "")
            {
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            }
            reference.AddTransform(new XmlDsigExcC14NTransform());
            return reference;
        }

        /// <summary>
        /// The XAdES QualifyingProperties object: signing time, the certificate's digest and the
        /// policy's identifier and hash.
        /// </summary>
        private static XmlElement createQualifyingProperties(XmlDocument document, string id, X509Certificate2 certificate, SignatureParameters parameters)
        {
            XmlElement qualifyingObject = document.CreateElement("Object", SignedXml.XmlDsigNamespaceUrl);
            XmlElement qualifying = append(qualifyingObject, XadesNamespace, "QualifyingProperties", null);
            qualifying.SetAttribute("Target", "#Signature-" + id);
            XmlElement signedProperties = append(qualifying, XadesNamespace, "SignedProperties", null);
            signedProperties.SetAttribute("Id", "SignedProperties-" + id);
            XmlElement signatureProperties = append(signedProperties, XadesNamespace, "SignedSignatureProperties", null);
            append(signatureProperties, XadesNamespace, "SigningTime", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));

            XmlElement certDigest = append(append(append(signatureProperties, XadesNamespace, "SigningCertificate", null), XadesNamespace, "Cert", null), XadesNamespace, "CertDigest", null);
            var hash = (HashAlgorithm)CryptoConfig.CreateFromName(parameters.DigestMethod.URI);
            appendDigest(certDigest, parameters.DigestMethod.URI, Convert.ToBase64String(hash.ComputeHash(certificate.RawData)));

            SignaturePolicyInfo policy = parameters.SignaturePolicyInfo;
            XmlElement policyId = append(append(signatureProperties, XadesNamespace, "SignaturePolicyIdentifier", null), XadesNamespace, "SignaturePolicyId", null);
            append(append(policyId, XadesNamespace, "SigPolicyId", null), XadesNamespace, "Identifier", policy.PolicyIdentifier);
            appendDigest(append(policyId, XadesNamespace, "SigPolicyHash", null), policy.PolicyDigestAlgorithm.URI, policy.PolicyHash);
            return qualifyingObject;
        }

        private static void appendDigest(XmlElement parent, string algorithm, string value)
        {
            append(parent, SignedXml.XmlDsigNamespaceUrl, "DigestMethod", null).SetAttribute("Algorithm", algorithm);
            append(parent, SignedXml.XmlDsigNamespaceUrl, "DigestValue", value);
        }

        private static XmlElement append(XmlElement parent, string ns, string name, string text)
        {
            // Signature elements take the signature's default namespace: where the signed document
            // binds a ds prefix itself, a prefixed element would be written back unprefixed.
            string prefix = ns == XadesNamespace ? "xades:" : "";
            XmlElement element = parent.OwnerDocument.CreateElement(prefix + name, ns);
            if (text != null)
            {
                element.InnerText = text;
            }
            parent.AppendChild(element);
            return element;
        }
    }

    /// <summary>
    /// SignedXml finds referenced Ids only at the top of its objects; the signed properties lie
    /// deeper, inside QualifyingProperties.
    /// </summary>
    internal class XadesSignedXml : SignedXml
    {
        public XadesSignedXml(XmlDocument document) : base(document)
        {
        }

        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            XmlElement element = base.GetIdElement(document, idValue);
            foreach (DataObject dataObject in Signature.ObjectList)
            {
                element = element ?? dataObject.GetXml().SelectSingleNode("descendant-or-self::*[@Id='" + idValue + "']") as XmlElement;
            }
            return element;
        }
    }
}
