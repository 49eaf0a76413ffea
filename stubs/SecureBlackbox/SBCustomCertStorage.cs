// Stand-in for SecureBlackbox's SBCustomCertStorage: lists of certificates (in memory; SBWinCertStorage reads a system store).
using System.Collections.Generic;
using SBX509;

namespace SBCustomCertStorage
{
    public abstract class TElCustomCertStorage
    {
        protected abstract IList<TElX509Certificate> Lista { get; }
        public int Count { get { return Lista.Count; } }
        public TElX509Certificate get_Certificates(int i) { return Lista[i]; }
    }

    public class TElMemoryCertStorage : TElCustomCertStorage
    {
        private readonly List<TElX509Certificate> lista = new List<TElX509Certificate>();
        protected override IList<TElX509Certificate> Lista { get { return lista; } }

        public void Clear() { lista.Clear(); }

        /// <summary>Adds the certificate, with its private key only when copiarChave is set.</summary>
        public void Add(TElX509Certificate cert, bool copiarChave)
        {
            lista.Add(copiarChave ? cert : new TElX509Certificate(cert.ToX509Certificate2(false)));
        }
    }
}
