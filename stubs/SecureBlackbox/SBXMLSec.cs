// Stand-in for SecureBlackbox's SBXMLSec: references and key infos of an XML signature, on .NET's SignedXml and BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using SBPGPKeys;
using SBX509;
using SBXMLCore;

namespace SBXMLSec
{
    /// <summary>A SHA-256 reference; the signature is computed with its URINode as context and saved into it.</summary>
    public class TElXMLReference : Reference
    {
        public TElXMLReference() { DigestMethod = SignedXml.XmlDsigSHA256Url; }

        public TElXMLDOMNode URINode { get; set; }
        public string URI { get { return Uri; } set { Uri = value; } }
    }

    public class TElXMLReferenceList : List<TElXMLReference> { }

    /// <summary>The signing key and what KeyInfo tells of it.</summary>
    public abstract class TElXMLKeyInfoData : IDisposable
    {
        internal abstract AsymmetricAlgorithm ChavePrivada();
        internal abstract void Incluir(KeyInfo ki);
        public virtual void Dispose() { }
    }

    public class TElXMLKeyInfoX509Data : TElXMLKeyInfoData
    {
        private readonly bool proprio;

        /// <param name="proprio">The certificate is disposed with this object.</param>
        public TElXMLKeyInfoX509Data(bool proprio) { this.proprio = proprio; }

        public TElX509Certificate Certificate { get; set; }
        public bool IncludeKeyValue { get; set; }
        /// <summary>8 (the callers' value): the certificate itself, the only data written.</summary>
        public int IncludeDataParams { get; set; }

        /// <summary>
        /// Only an RSA private key is taken from the certificate here, since GetRSAPrivateKey gives
        /// null for a DSA key, while SecureBlackbox also signs with DSA keys.
        /// </summary>
        internal override AsymmetricAlgorithm ChavePrivada() { return Certificate.ToX509Certificate2().GetRSAPrivateKey(); }

        internal override void Incluir(KeyInfo ki)
        {
            X509Certificate2 c = Certificate.ToX509Certificate2();
            if (IncludeKeyValue) ki.AddClause(new RSAKeyValue(c.GetRSAPublicKey()));
            ki.AddClause(new KeyInfoX509Data(c));
        }

        public override void Dispose() { if (proprio && Certificate != null) Certificate.Dispose(); }
    }

    public class TElXMLKeyInfoRSAData : TElXMLKeyInfoData
    {
        /// <summary>
        /// The ownership flag is ignored here, so the key material is never disposed with this
        /// object, whereas in SecureBlackbox the flag decides that.
        /// </summary>
        public TElXMLKeyInfoRSAData(bool proprio) { }

        public TElRSAKeyMaterial RSAKeyMaterial { get; } = new TElRSAKeyMaterial();

        internal override AsymmetricAlgorithm ChavePrivada() { return DotNetUtilities.ToRSA((RsaPrivateCrtKeyParameters)RSAKeyMaterial.Chave); }

        internal override void Incluir(KeyInfo ki) { ki.AddClause(new RSAKeyValue((RSA)ChavePrivada())); }
    }

    public class TElRSAKeyMaterial
    {
        internal AsymmetricKeyParameter Chave;

        public string Passphrase { get; set; } = "";
        public bool PublicKey { get { return Chave != null; } }
        public bool SecretKey { get { return Chave != null && Chave.IsPrivate; } }

        private class Senha : IPasswordFinder
        {
            private readonly string s;
            public Senha(string s) { this.s = s; }
            public char[] GetPassword() { return s.ToCharArray(); }
        }

        /// <summary>An RSA private key, PEM (opened with Passphrase when encrypted) or PKCS#8 DER; count 0 reads to the end.</summary>
        public void LoadSecret(Stream s, int count)
        {
            byte[] b = new BinaryReader(s).ReadBytes(count > 0 ? count : (int)(s.Length - s.Position));
            string t = Encoding.ASCII.GetString(b);
            object o = t.Contains("-----BEGIN") ? new PemReader(new StringReader(t), new Senha(Passphrase)).ReadObject() : PrivateKeyFactory.CreateKey(b);
            if (o is AsymmetricCipherKeyPair) o = ((AsymmetricCipherKeyPair)o).Private;
            if (!(o is RsaPrivateCrtKeyParameters))
                throw new CryptographicException("O arquivo não contém chave privada RSA");
            Chave = (AsymmetricKeyParameter)o;
        }
    }

    public class TElXMLKeyInfoPGPData : TElXMLKeyInfoData
    {
        public TElXMLKeyInfoPGPData(bool proprio) { }

        public TElPGPSecretKey SecretKey { get; set; }

        internal override AsymmetricAlgorithm ChavePrivada() { return DotNetUtilities.ToRSA((RsaPrivateCrtKeyParameters)SecretKey.Privada.Key); }

        /// <summary>XML-DSig's PGPData: the key id (8 bytes, big-endian) and the public key packet.</summary>
        internal override void Incluir(KeyInfo ki)
        {
            byte[] id = BitConverter.GetBytes(SecretKey.Chave.KeyId);
            Array.Reverse(id);
            XmlDocument d = new XmlDocument();
            d.LoadXml(string.Format("<PGPData xmlns=\"{0}\"><PGPKeyID>{1}</PGPKeyID><PGPKeyPacket>{2}</PGPKeyPacket></PGPData>",
                SignedXml.XmlDsigNamespaceUrl, Convert.ToBase64String(id), Convert.ToBase64String(SecretKey.Chave.PublicKey.PublicKeyPacket.GetEncoded())));
            ki.AddClause(new KeyInfoNode(d.DocumentElement));
        }
    }
}
