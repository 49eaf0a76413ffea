// Stand-in for SecureBlackbox's SBX509Ext: the certificate extensions the callers read, parsed with BouncyCastle.
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509.Extension;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBX509Ext
{
    /// <summary>The choices of an RFC 5280 GeneralName, in tag order.</summary>
    public enum TSBGeneralName
    {
        gnOtherName, gnRFC822Name, gnDNSName, gnX400Address, gnDirectoryName,
        gnEdiPartyName, gnUniformResourceIdentifier, gnIPAddress, gnRegisteredID
    }

    public class TElOtherName
    {
        /// <summary>The OID's DER content bytes (SBStrUtils.OIDToStr gives the dotted form).</summary>
        public byte[] OID { get; internal set; }
        /// <summary>The content octets of the value (for a string, its characters).</summary>
        public byte[] Value { get; internal set; }
    }

    public class TElGeneralName
    {
        public TSBGeneralName NameType { get; internal set; }
        public string UniformResourceIdentifier { get; internal set; }
        public TElOtherName OtherName { get; internal set; }

        internal TElGeneralName(GeneralName g)
        {
            NameType = (TSBGeneralName)g.TagNo;
            // Only the URI and otherName choices are decoded here; for any other choice just
            // NameType is set, whereas SecureBlackbox also fills the matching property, such as
            // DNSName or RFC822Name.
            if (g.TagNo == GeneralName.UniformResourceIdentifier)
                UniformResourceIdentifier = DerIA5String.GetInstance(g.Name).GetString();
            else if (g.TagNo == GeneralName.OtherName)
            {
                Asn1Sequence s = Asn1Sequence.GetInstance(g.Name);
                OtherName = new TElOtherName();
                OtherName.OID = Conteudo(s[0].ToAsn1Object());
                OtherName.Value = Conteudo(Asn1TaggedObject.GetInstance(s[1]).GetExplicitBaseObject().ToAsn1Object());
            }
        }

        /// <summary>The DER encoding without its tag and length.</summary>
        internal static byte[] Conteudo(Asn1Object o)
        {
            byte[] der = o.GetEncoded();
            int ini = der[1] < 0x80 ? 2 : 2 + (der[1] & 0x7f);
            byte[] r = new byte[der.Length - ini];
            System.Array.Copy(der, ini, r, 0, r.Length);
            return r;
        }
    }

    public class TElGeneralNames
    {
        private readonly List<TElGeneralName> nomes = new List<TElGeneralName>();

        internal TElGeneralNames(GeneralNames g)
        {
            if (g != null)
                foreach (GeneralName n in g.GetNames()) nomes.Add(new TElGeneralName(n));
        }

        public int Count { get { return nomes.Count; } }
        public TElGeneralName get_Names(int i) { return nomes[i]; }
    }

    public class TElAlternativeNameExtension
    {
        public TElGeneralNames Content { get; internal set; }
    }

    public class TElDistributionPoint
    {
        public TElGeneralNames Name { get; internal set; }
    }

    public class TElCRLDistributionPointsExtension
    {
        internal readonly List<TElDistributionPoint> pontos = new List<TElDistributionPoint>();
        public int Count { get { return pontos.Count; } }
        public TElDistributionPoint get_DistributionPoints(int i) { return pontos[i]; }
    }

    public class TElKeyUsageExtension
    {
        private readonly bool[] bits;
        internal TElKeyUsageExtension(bool[] bits) { this.bits = bits ?? new bool[9]; }
        public bool DigitalSignature { get { return bits[0]; } }
        public bool NonRepudiation { get { return bits[1]; } }
        public bool KeyEncipherment { get { return bits[2]; } }
        public bool DataEncipherment { get { return bits[3]; } }
        public bool KeyAgreement { get { return bits[4]; } }
        public bool KeyCertSign { get { return bits[5]; } }
        public bool CRLSign { get { return bits[6]; } }
        public bool EncipherOnly { get { return bits[7]; } }
        public bool DecipherOnly { get { return bits[8]; } }
    }

    public class TElBasicConstraintsExtension
    {
        public bool CA { get; internal set; }
    }

    public class TElCertificateExtensions
    {
        /// <summary>Flag of Included for a key usage extension (the one the callers test).</summary>
        public const int KeyUsageIncluida = 4;

        public int Included { get; private set; }
        public TElKeyUsageExtension KeyUsage { get; private set; }
        public TElBasicConstraintsExtension BasicConstraints { get; private set; }
        public TElCRLDistributionPointsExtension CRLDistributionPoints { get; private set; }
        public TElAlternativeNameExtension SubjectAlternativeName { get; private set; }

        internal TElCertificateExtensions(BcCert c)
        {
            bool[] ku = c == null ? null : c.GetKeyUsage();
            // Included gets a flag only for a key usage extension here, while SecureBlackbox flags
            // each extension the certificate holds.
            if (ku != null) Included |= KeyUsageIncluida;
            KeyUsage = new TElKeyUsageExtension(ku);
            BasicConstraints = new TElBasicConstraintsExtension { CA = c != null && c.GetBasicConstraints() >= 0 };
            CRLDistributionPoints = new TElCRLDistributionPointsExtension();
            Asn1OctetString v = c == null ? null : c.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            // Distribution points without a full name, such as those with a relative name or only
            // a CRL issuer, are dropped here, while SecureBlackbox lists every point of the
            // extension.
            if (v != null)
                foreach (DistributionPoint p in CrlDistPoint.GetInstance(X509ExtensionUtilities.FromExtensionValue(v)).GetDistributionPoints())
                    if (p.DistributionPointName != null && p.DistributionPointName.Type == DistributionPointName.FullName)
                        CRLDistributionPoints.pontos.Add(new TElDistributionPoint { Name = new TElGeneralNames(GeneralNames.GetInstance(p.DistributionPointName.Name)) });
            v = c == null ? null : c.GetExtensionValue(X509Extensions.SubjectAlternativeName);
            SubjectAlternativeName = new TElAlternativeNameExtension
            {
                Content = new TElGeneralNames(v == null ? null : GeneralNames.GetInstance(X509ExtensionUtilities.FromExtensionValue(v)))
            };
        }
    }
}
