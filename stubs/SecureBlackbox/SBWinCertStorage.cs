// Stand-in for SecureBlackbox's SBWinCertStorage: the certificates of the current user's system stores (X509Store).
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SBCustomCertStorage;
using SBX509;

namespace SBWinCertStorage
{
    /// <summary>The names of the stores to read ("MY" is the personal store); a change makes the storage read them anew.</summary>
    public class TElStringList
    {
        private readonly List<string> nomes = new List<string>();
        internal event Action Mudou = delegate { };
        internal IList<string> Nomes { get { return nomes; } }

        public string Text
        {
            get { return string.Join(Environment.NewLine, nomes); }
            set { nomes.Clear(); nomes.AddRange(value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)); Mudou(); }
        }

        public void Add(string nome) { nomes.Add(nome); Mudou(); }
        public void Clear() { nomes.Clear(); Mudou(); }
        // The stores are read only when the certificates are asked for, so there is nothing to hold back.
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class TElWinCertStorage : TElCustomCertStorage
    {
        private List<TElX509Certificate> lista;

        public TElWinCertStorage()
        {
            SystemStores = new TElStringList();
            SystemStores.Mudou += () => lista = null;
        }

        public TElStringList SystemStores { get; private set; }

        protected override IList<TElX509Certificate> Lista
        {
            get
            {
                if (lista != null) return lista;
                lista = new List<TElX509Certificate>();
                foreach (string nome in SystemStores.Nomes)
                {
                    StoreName sn;
                    X509Store store = Enum.TryParse(nome, true, out sn) ? new X509Store(sn, StoreLocation.CurrentUser) : new X509Store(nome, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadOnly);
                    foreach (X509Certificate2 c in store.Certificates) lista.Add(new TElX509Certificate(c));
                    store.Close();
                }
                return lista;
            }
        }
    }
}
