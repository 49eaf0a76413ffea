// Stand-in for SecureBlackbox's SBHTTPCRL: lets the certificate validator fetch CRLs over HTTP.
using System.Net;
using Org.BouncyCastle.X509;

namespace SBHTTPCRL
{
    public static class __Global
    {
        internal static bool Registrado { get; private set; }

        /// <summary>From now on TElX509CertificateValidator downloads the CRLs a certificate points to.</summary>
        public static void RegisterHTTPCRLRetrieverFactory() { Registrado = true; }

        /// <summary>The CRL at url (DER or PEM); throws when it can't be had.</summary>
        internal static X509Crl Obter(string url)
        {
            using (WebClient wc = new WebClient())
                return new X509CrlParser().ReadCrl(wc.DownloadData(url));
        }
    }
}
