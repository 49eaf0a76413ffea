// Stand-in for SecureBlackbox's SBXMLAdESIntf: XAdES 1.3.2 qualifying properties of an XML signature.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Math;
using SBCustomCertStorage;
using SBTSPClient;
using SBX509;
using SBXMLSec;
using SBXMLSig;

namespace SBXMLAdESIntf
{
    public class TElXAdESPolicyId
    {
        public TElXAdESSigPolicyId SigPolicyId { get; } = new TElXAdESSigPolicyId();
    }

    /// <summary>The policy identifier's qualifier; with no identifier given (the callers give none) no policy is written.</summary>
    public class TElXAdESSigPolicyId
    {
        public int IdentifierQualifier { get; set; }
    }

    public class TElXAdESSigner : IDisposable
    {
        private const string XADES = "http://uri.etsi.org/01903/v1.3.2#";
        private XmlElement propriedades;

        /// <summary>3 (the callers' value): XAdES 1.3.2, the only one written.</summary>
        public int XAdESVersion { get; set; }
        public TElXAdESPolicyId PolicyId { get; } = new TElXAdESPolicyId();
        public TElCustomTSPClient TSPClient { get; set; }
        public bool IgnoreTimestampFailure { get; set; }
        public TElCustomCertStorage SigningCertificates { get; set; }
        public DateTime SigningTime { get; set; }

        /// <summary>
        /// Makes the signed properties: SigningTime and SigningCertificate (the certificates of SigningCertificates;
        /// none when it is empty).
        /// </summary>
        public void Generate()
        {
            List<TElX509Certificate> l = new List<TElX509Certificate>();
            for (int i = 0; SigningCertificates != null && i < SigningCertificates.Count; i++) l.Add(SigningCertificates.get_Certificates(i));
            StringBuilder certs = new StringBuilder();
            foreach (TElX509Certificate e in l)
            {
                X509Certificate2 c = e.ToX509Certificate2();
                certs.AppendFormat("<xades:Cert><xades:CertDigest><ds:DigestMethod Algorithm=\"{0}\"/><ds:DigestValue>{1}</ds:DigestValue></xades:CertDigest>" +
                    "<xades:IssuerSerial><ds:X509IssuerName>{2}</ds:X509IssuerName><ds:X509SerialNumber>{3}</ds:X509SerialNumber></xades:IssuerSerial></xades:Cert>",
                    SignedXml.XmlDsigSHA256Url, Convert.ToBase64String(SHA256.Create().ComputeHash(c.RawData)),
                    SecurityElement.Escape(c.Issuer), new BigInteger(c.SerialNumber, 16));
            }
            XmlDocument d = new XmlDocument();
            d.LoadXml(string.Format("<xades:QualifyingProperties xmlns:xades=\"{0}\" xmlns:ds=\"{1}\" Target=\"#{2}\"><xades:SignedProperties Id=\"{2}-SignedProperties\">" +
                "<xades:SignedSignatureProperties><xades:SigningTime>{3}</xades:SigningTime>{4}</xades:SignedSignatureProperties></xades:SignedProperties></xades:QualifyingProperties>",
                XADES, SignedXml.XmlDsigNamespaceUrl, "Signature-" + Guid.NewGuid().ToString("N"),
                XmlConvert.ToString(SigningTime, XmlDateTimeSerializationMode.Local),
                certs.Length > 0 ? "<xades:SigningCertificate>" + certs + "</xades:SigningCertificate>" : ""));
            propriedades = d.DocumentElement;
        }

        /// <summary>Puts the properties into the signature as an Object, with an exclusive-C14N reference to the signed ones.</summary>
        internal void Incluir(AssinadorXml sx)
        {
            sx.Signature.Id = propriedades.GetAttribute("Target").Substring(1);
            sx.Propriedades = (XmlElement)propriedades.FirstChild;
            DataObject o = new DataObject();
            o.Data = propriedades.OwnerDocument.ChildNodes;
            sx.AddObject(o);
            Reference r = new Reference("#" + sx.Propriedades.GetAttribute("Id"));
            r.Type = "http://uri.etsi.org/01903#SignedProperties";
            r.DigestMethod = SignedXml.XmlDsigSHA256Url;
            r.AddTransform(new XmlDsigExcC14NTransform());
            sx.AddReference(r);
        }

        /// <summary>
        /// With a TSPClient, adds the SignatureTimeStamp over the exclusive C14N of SignatureValue; a failure
        /// fails the signing unless IgnoreTimestampFailure.
        /// </summary>
        internal void Carimbar(XmlElement assinatura)
        {
            if (TSPClient == null) return;
            byte[] carimbo;
            try
            {
                XmlDocument d = new XmlDocument();
                d.LoadXml(assinatura["SignatureValue", SignedXml.XmlDsigNamespaceUrl].OuterXml);
                XmlDsigExcC14NTransform t = new XmlDsigExcC14NTransform();
                t.LoadInput(d);
                carimbo = TSPClient.ObterCarimbo(((MemoryStream)t.GetOutput()).ToArray());
            }
            catch (Exception) when (IgnoreTimestampFailure) { return; }
            XmlDocumentFragment f = assinatura.OwnerDocument.CreateDocumentFragment();
            f.InnerXml = string.Format("<xades:UnsignedProperties xmlns:xades=\"{0}\" xmlns:ds=\"{1}\"><xades:UnsignedSignatureProperties><xades:SignatureTimeStamp>" +
                "<ds:CanonicalizationMethod Algorithm=\"{2}\"/><xades:EncapsulatedTimeStamp>{3}</xades:EncapsulatedTimeStamp></xades:SignatureTimeStamp>" +
                "</xades:UnsignedSignatureProperties></xades:UnsignedProperties>", XADES, SignedXml.XmlDsigNamespaceUrl, SignedXml.XmlDsigExcC14NTransformUrl, Convert.ToBase64String(carimbo));
            assinatura.GetElementsByTagName("QualifyingProperties", XADES)[0].AppendChild(f);
        }

        public void Dispose() { }
    }
}
