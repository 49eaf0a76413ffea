// Stand-in for SecureBlackbox's SBX509: an X.509 certificate on .NET's X509Certificate2, read with BouncyCastle.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SBX509Ext;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBX509
{
    /// <summary>The parts of a subject or issuer name the callers read ("" when absent, null for no certificate).</summary>
    public class TName
    {
        internal TName(X509Name n)
        {
            if (n == null) return;
            CommonName = Valor(n, X509Name.CN);
            Organization = Valor(n, X509Name.O);
            OrganizationUnit = Valor(n, X509Name.OU);
            Country = Valor(n, X509Name.C);
            EMailAddress = Valor(n, X509Name.EmailAddress);
        }

        private static string Valor(X509Name n, DerObjectIdentifier oid)
        {
            var l = n.GetValueList(oid);
            return l.Count > 0 ? l[0] : "";
        }

        public string CommonName { get; private set; }
        public string Organization { get; private set; }
        public string OrganizationUnit { get; private set; }
        public string Country { get; private set; }
        public string EMailAddress { get; private set; }
    }

    public class TElX509Certificate : IDisposable
    {
        // Load results, as CertificadoUtils.ErroLoadFromFileAuto names them.
        internal const int ErroPFXInvalido = 0x319, ErroPFXSemCertificado = 0x1F02, ErroChaveInvalida = 0x1F0A, ErroSenhaInvalida = 0x1F13;

        private X509Certificate2 cert;
        internal BcCert Bc { get; private set; }

        public TElX509Certificate() { Definir(null); }
        internal TElX509Certificate(X509Certificate2 c) { Definir(c); }

        private void Definir(X509Certificate2 c)
        {
            cert = c;
            Bc = c == null ? null : new X509CertificateParser().ReadCertificate(c.RawData);
            SubjectName = new TName(Bc == null ? null : Bc.SubjectDN);
            IssuerName = new TName(Bc == null ? null : Bc.IssuerDN);
            Extensions = new TElCertificateExtensions(Bc);
        }

        public TName SubjectName { get; private set; }
        public TName IssuerName { get; private set; }
        public TElCertificateExtensions Extensions { get; private set; }
        /// <summary>The serial as in the certificate, big-endian.</summary>
        public byte[] SerialNumber { get { return Bc == null ? new byte[0] : Bc.SerialNumber.ToByteArray(); } }
        public DateTime ValidFrom { get { return cert == null ? DateTime.MinValue : cert.NotBefore; } }
        public DateTime ValidTo { get { return cert == null ? DateTime.MinValue : cert.NotAfter; } }
        public int Version { get { return Bc == null ? 0 : Bc.Version; } }
        public bool PrivateKeyExists { get { return cert != null && cert.HasPrivateKey; } }

        /// <summary>The certificate, with its private key unless comChave is false.</summary>
        public X509Certificate2 ToX509Certificate2(bool comChave = true)
        {
            if (cert == null || (comChave && cert.HasPrivateKey)) return cert;
            return new X509Certificate2(cert.RawData);
        }

        /// <summary>1 DER certificate, 2 PEM, 3 PFX, 0 unknown; reads the stream from its position.</summary>
        public static int DetectCertFileFormat(Stream s) { return Formato(Ler(s, 0)); }

        private static int Formato(byte[] b)
        {
            if (Encoding.ASCII.GetString(b).Contains("-----BEGIN")) return 2;
            try
            {
                Asn1Sequence seq = Asn1Sequence.GetInstance(b);
                if (seq[0] is DerInteger) return 3;
                X509CertificateStructure.GetInstance(seq);
                return 1;
            }
            catch (Exception) { return 0; }
        }

        private static byte[] Ler(Stream s, int count)
        {
            if (count > 0)
            {
                byte[] b = new byte[count];
                int n = 0, lidos;
                while (n < count && (lidos = s.Read(b, n, count - n)) > 0) n += lidos;
                return b;
            }
            MemoryStream m = new MemoryStream();
            s.CopyTo(m);
            return m.ToArray();
        }

        public void LoadFromStream(Stream s, int count) { Definir(new X509Certificate2(Ler(s, count))); }

        public void LoadFromStreamPEM(Stream s, string senha, int count) { CarregarPEM(Ler(s, count), senha); }

        /// <summary>0, or the PFX error code.</summary>
        public int LoadFromStreamPFX(Stream s, string senha, int count) { return CarregarPFX(Ler(s, count), senha); }

        /// <summary>Loads a DER, PEM or PFX file: 0, or the PFX error code.</summary>
        public int LoadFromFileAuto(string arquivo, string senha)
        {
            byte[] b = File.ReadAllBytes(arquivo);
            switch (Formato(b))
            {
                case 1: Definir(new X509Certificate2(b)); return 0;
                case 2: CarregarPEM(b, senha); return 0;
                case 3: return CarregarPFX(b, senha);
                default: return ErroPFXInvalido;
            }
        }

        private class Senha : IPasswordFinder
        {
            private readonly string s;
            public Senha(string s) { this.s = s ?? ""; }
            public char[] GetPassword() { return s.ToCharArray(); }
        }

        private void CarregarPEM(byte[] b, string senha)
        {
            BcCert c = null;
            AsymmetricKeyParameter chave = null;
            PemReader r = new PemReader(new StringReader(Encoding.ASCII.GetString(b)), new Senha(senha));
            object o;
            while ((o = r.ReadObject()) != null)
            {
                if (o is BcCert && c == null) c = (BcCert)o;
                else if (o is AsymmetricCipherKeyPair) chave = ((AsymmetricCipherKeyPair)o).Private;
                else if (o is AsymmetricKeyParameter && ((AsymmetricKeyParameter)o).IsPrivate) chave = (AsymmetricKeyParameter)o;
            }
            if (c == null) throw new CryptographicException("O arquivo PEM não contém certificado");
            Definir(chave == null ? new X509Certificate2(c.GetEncoded()) : ComChave(c, chave));
        }

        private int CarregarPFX(byte[] b, string senha)
        {
            Pkcs12Store p = new Pkcs12StoreBuilder().Build();
            try { p.Load(new MemoryStream(b), (senha ?? "").ToCharArray()); }
            catch (IOException e) when (e.Message.Contains("MAC")) { return ErroSenhaInvalida; }
            catch (Exception) { return ErroPFXInvalido; }
            string alias = p.Aliases.FirstOrDefault(p.IsKeyEntry) ?? p.Aliases.FirstOrDefault(a => p.GetCertificate(a) != null);
            if (alias == null) return ErroPFXSemCertificado;
            BcCert c = p.GetCertificate(alias).Certificate;
            try { Definir(p.IsKeyEntry(alias) ? ComChave(c, p.GetKey(alias).Key) : new X509Certificate2(c.GetEncoded())); }
            catch (CryptographicException) { return ErroChaveInvalida; }
            return 0;
        }

        /// <summary>
        /// The certificate with its private key. Mono does not let X509Certificate2.PrivateKey be set, so the pair
        /// goes through a PKCS#12 in the legacy ciphers (3DES, RC2) that Mono and .NET both read.
        /// </summary>
        private static X509Certificate2 ComChave(BcCert c, AsymmetricKeyParameter chave)
        {
            Pkcs12Store p = new Pkcs12StoreBuilder().Build();
            p.SetKeyEntry("k", new AsymmetricKeyEntry(chave), new[] { new X509CertificateEntry(c) });
            MemoryStream m = new MemoryStream();
            p.Save(m, "k".ToCharArray(), new SecureRandom());
            return new X509Certificate2(m.ToArray(), "k", X509KeyStorageFlags.Exportable);
        }

        public void Dispose()
        {
            if (cert != null) cert.Reset();
            Definir(null);
        }
    }
}
