// Stand-in for SecureBlackbox's SBCRL: a certificate revocation list read with BouncyCastle.
using System;
using System.IO;
using Org.BouncyCastle.X509;
using SBX509;

namespace SBCRL
{
    public class TElCertificateRevocationList
    {
        /// <summary>The result for data that is not a CRL (frmAssinaLaudo.ValidaRetornoCRL names it).</summary>
        internal const int ErroFormato = 8705;

        internal X509Crl Crl { get; private set; }

        /// <summary>Reads a DER or PEM CRL (count bytes, or to the end when 0): 0, or ErroFormato.</summary>
        public int LoadFromStream(Stream s, int count)
        {
            MemoryStream m = new MemoryStream();
            s.CopyTo(m);
            byte[] b = m.ToArray();
            if (count > 0 && count < b.Length) Array.Resize(ref b, count);
            try { Crl = new X509CrlParser().ReadCrl(b); }
            catch (Exception) { Crl = null; }
            return Crl == null ? ErroFormato : 0;
        }

        /// <summary>Whether the list names the certificate (false when no list was loaded).</summary>
        public bool IsPresent(TElX509Certificate cert)
        {
            return Crl != null && Crl.IsRevoked(cert.Bc);
        }
    }
}
