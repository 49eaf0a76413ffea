// Stand-in for SecureBlackbox's SBHTTPCertRetriever: lets the certificate validator fetch issuer certificates over HTTP.
using System.Collections.Generic;
using System.Net;
using Org.BouncyCastle.X509;

namespace SBHTTPCertRetriever
{
    public static class __Global
    {
        internal static bool Registrado { get; private set; }

        /// <summary>From now on TElX509CertificateValidator downloads issuers named in a certificate's AIA (caIssuers).</summary>
        public static void RegisterHTTPCertificateRetrieverFactory() { Registrado = true; }

        /// <summary>The certificates at url (DER, PEM or PKCS#7); throws when they can't be had.</summary>
        internal static IList<X509Certificate> Obter(string url)
        {
            using (WebClient wc = new WebClient())
                return new X509CertificateParser().ReadCertificates(wc.DownloadData(url));
        }
    }
}
