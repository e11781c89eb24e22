// Stand-in for the FirmaXadesNet signing library, which is not served here: the parameters that
// AlgoritmoFirmaElectronica sets, and nothing more.
using FirmaXadesNet.Crypto;

namespace FirmaXadesNet.Crypto
{
    public class SignatureMethod
    {
        public static readonly SignatureMethod RSAwithSHA512 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#rsa-sha512");

        private SignatureMethod(string uri)
        {
            URI = uri;
        }

        public string URI { get; private set; }
    }

    public class DigestMethod
    {
        public static readonly DigestMethod SHA512 = new DigestMethod("http://www.w3.org/2001/04/xmlenc#sha512");

        private DigestMethod(string uri)
        {
            URI = uri;
        }

        public string URI { get; private set; }
    }

    public class Signer
    {
        public Signer(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate { get; private set; }
    }
}

namespace FirmaXadesNet.Signature.Parameters
{
    /// <summary>ENVELOPED: the signature goes inside the signed document, as its last child.</summary>
    public enum SignaturePackaging
    {
        /// <summary>
        /// Only ENVELOPED is declared here, while the library also offers enveloping and detached
        /// packagings.
        /// </summary>
        ENVELOPED
    }

    /// <summary>
    /// This stub's DataFormat has no members, while the library's DataFormat carries the MIME type
    /// of the content being signed.
    /// </summary>
    public class DataFormat
    {
    }

    public class SignaturePolicyInfo
    {
        public string PolicyIdentifier { get; set; }
        public string PolicyHash { get; set; }
        public DigestMethod PolicyDigestAlgorithm { get; set; }
    }

    public class SignatureParameters
    {
        public SignaturePolicyInfo SignaturePolicyInfo { get; set; }
        public SignatureMethod SignatureMethod { get; set; }
        public DigestMethod DigestMethod { get; set; }
        public SignaturePackaging SignaturePackaging { get; set; }
        public DataFormat DataFormat { get; set; }
        public Signer Signer { get; set; }
    }
}
