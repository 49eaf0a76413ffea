// Stand-in for SecureBlackbox's SBXMLSig: the XML signer, handing on to .NET's SignedXml.
using System;
using System.Security.Cryptography.Xml;
using System.Xml;
using SBXMLAdESIntf;
using SBXMLCore;
using SBXMLSec;

namespace SBXMLSig
{
    /// <summary>The signature made; SignaturePrefix "" (the callers') is how .NET writes it, with no prefix.</summary>
    public class TElXMLSignature
    {
        public string SignaturePrefix { get; set; } = "";
        internal XmlElement Xml;
    }

    /// <summary>SignedXml that also finds the XAdES signed properties, which are not in the document yet.</summary>
    internal class AssinadorXml : SignedXml
    {
        internal XmlElement Propriedades;

        public AssinadorXml(XmlElement contexto) : base(contexto) { }

        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            return Propriedades != null && Propriedades.GetAttribute("Id") == idValue ? Propriedades : base.GetIdElement(document, idValue);
        }
    }

    public class TElXMLSigner : IDisposable
    {
        private AssinadorXml sx;
        private TElXAdESSigner xades;

        // The callers' values are what this signer makes: enveloped (SignatureType 4), exclusive C14N (CanonicalizationMethod 1, so the
        // signature verifies wherever it is saved),
        // a public-key signature (SignatureMethodType 0) in RSA-SHA256 (SignatureMethod 2); MACMethod is for MAC signatures.
        public int SignatureType { get; set; }
        public int CanonicalizationMethod { get; set; }
        public int SignatureMethodType { get; set; }
        public int SignatureMethod { get; set; }
        public int MACMethod { get; set; }
        public TElXMLReferenceList References { get; set; }
        public string KeyName { get; set; } = "";
        public bool IncludeKey { get; set; }
        public TElXMLKeyInfoData KeyData { get; set; }
        public TElXMLSignature Signature { get; private set; }

        public TElXAdESSigner XAdESProcessor
        {
            get { return xades; }
            set { xades = value; }
        }

        /// <summary>Sets the references on a SignedXml of the first one's document (SignedXml digests them as it signs).</summary>
        public void UpdateReferencesDigest()
        {
            sx = new AssinadorXml((XmlElement)References[0].URINode);
            foreach (TElXMLReference r in References) sx.AddReference(r);
            if (xades != null) xades.Incluir(sx);
        }

        public void GenerateSignature()
        {
            sx.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            sx.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            sx.SigningKey = KeyData.ChavePrivada();
            if (IncludeKey)
            {
                sx.KeyInfo = new KeyInfo();
                if (KeyName != "") sx.KeyInfo.AddClause(new KeyInfoName(KeyName));
                KeyData.Incluir(sx.KeyInfo);
            }
            sx.ComputeSignature();
            Signature = new TElXMLSignature { Xml = sx.GetXml() };
            if (xades != null) xades.Carimbar(Signature.Xml);
        }

        /// <summary>Appends the signature to the node.</summary>
        public void Save(ref TElXMLDOMNode node)
        {
            XmlNode n = (XmlNode)node;
            n.AppendChild(n.OwnerDocument.ImportNode(Signature.Xml, true));
        }

        public void Dispose() { }
    }
}
