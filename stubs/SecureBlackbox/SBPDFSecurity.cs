// Stand-in for SecureBlackbox's SBPDFSecurity: the revocation data a PDF signature may carry.
using System.Collections.Generic;
using SBCustomCertStorage;

namespace SBPDFSecurity
{
    public static class __Global
    {
        public static void Initialize() { }
    }

    /// <summary>Certificates and OCSP answers known beforehand (empty until filled; the callers keep it empty).</summary>
    public class TElPDFPublicKeyRevocationInfo
    {
        private readonly List<byte[]> ocsp = new List<byte[]>();
        public TElMemoryCertStorage Certificates { get; } = new TElMemoryCertStorage();
        public int OCSPResponseCount { get { return ocsp.Count; } }
        public byte[] get_OCSPResponses(int i) { return ocsp[i]; }
    }
}
