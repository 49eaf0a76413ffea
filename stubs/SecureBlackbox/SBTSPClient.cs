// Stand-in for SecureBlackbox's SBTSPClient: the base of the timestamp clients.
using System;

namespace SBTSPClient
{
    public abstract class TElCustomTSPClient : IDisposable
    {
        /// <summary>The hash algorithm's library constant; 28929 (the one callers set) is SHA-256, the only one served.</summary>
        public int HashAlgorithm { get; set; } = 28929;

        /// <summary>The DER TimeStampToken (CMS ContentInfo) over the SHA-256 of dados, or throws with the reason.</summary>
        internal abstract byte[] ObterCarimbo(byte[] dados);

        public void Dispose() { }
    }
}
