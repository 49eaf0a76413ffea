// Stand-in for SecureBlackbox's SBPAdES: the PAdES signature handler, a detached CMS built with BouncyCastle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using SBCertValidator;
using SBCustomCertStorage;
using SBTSPClient;
using SBX509;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBPAdES
{
    public static class __Global
    {
        /// <summary>
        /// The body is empty here, while SecureBlackbox's Initialize registers the PAdES handler
        /// with its PDF unit.
        /// </summary>
        public static void Initialize() { }
    }

    /// <summary>PAdES basic (ETSI TS 102 778-2): SubFilter adbe.pkcs7.detached, revocation data in a signed attribute.</summary>
    public enum TSBPAdESSignatureType { pastBasic }

    public delegate void TSBPDFCertValidatorPreparedEvent(object Sender, ref TElX509CertificateValidator CertValidator, TElX509Certificate Cert);

    public class TElPDFAdvancedPublicKeySecurityHandler
    {
        private TElX509Certificate cert;
        private List<BcCert> cadeia;
        private readonly List<X509Crl> lcrs = new List<X509Crl>();

        /// <summary>Its first certificate with a private key signs.</summary>
        public TElCustomCertStorage CertStorage { get; set; }
        /// <summary>Recorded: the validator always checks the whole chain, with CRLs.</summary>
        public bool DeepValidation { get; set; }
        public TSBPAdESSignatureType PAdESSignatureType { get; set; }
        /// <summary>The signature's /Filter.</summary>
        public string CustomName { get; set; } = "Adobe.PPKLite";
        /// <summary>Embeds the CRLs of the signer's chain (fetched when SBHTTPCRL's retriever is registered).</summary>
        public bool AutoCollectRevocationInfo { get; set; }
        public bool IgnoreChainValidationErrors { get; set; }
        /// <summary>When set, the signature gets an RFC 3161 timestamp (unsigned attribute signatureTimeStampToken).</summary>
        public TElCustomTSPClient TSPClient { get; set; }
        public event TSBPDFCertValidatorPreparedEvent OnCertValidatorPrepared;

        internal string SubFiltro { get { return "adbe.pkcs7.detached"; } }

        /// <summary>Validates the signer's chain and gathers what goes into the signature; returns the room (bytes) it needs.</summary>
        internal int Preparar()
        {
            cert = null;
            for (int i = 0; CertStorage != null && i < CertStorage.Count && cert == null; i++)
                if (CertStorage.get_Certificates(i).PrivateKeyExists) cert = CertStorage.get_Certificates(i);
            if (cert == null) throw new InvalidOperationException("Nenhum certificado com chave privada para assinar");

            TElX509CertificateValidator validador = new TElX509CertificateValidator();
            validador.InitializeWinStorages();
            validador.CheckCRL = true;
            if (OnCertValidatorPrepared != null) OnCertValidatorPrepared(this, ref validador, cert);
            TSBCertificateValidity v = TSBCertificateValidity.cvInvalid;
            int motivo = 0;
            validador.Validate(cert, ref v, ref motivo);
            if (v != TSBCertificateValidity.cvOk && !IgnoreChainValidationErrors)
                throw new Exception("Falha na validação da cadeia do certificado (" + v + ", motivo " + motivo + ")");

            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
            chain.Build(cert.ToX509Certificate2(false));
            X509CertificateParser parser = new X509CertificateParser();
            cadeia = chain.ChainElements.Cast<X509ChainElement>().Select(e => parser.ReadCertificate(e.Certificate.RawData)).ToList();
            if (cadeia.Count == 0) cadeia.Add(cert.Bc);

            lcrs.Clear();
            // Only CRLs are gathered here, never OCSP responses, while SecureBlackbox's
            // AutoCollectRevocationInfo also collects OCSP answers for the chain.
            if (AutoCollectRevocationInfo && SBHTTPCRL.__Global.Registrado)
                foreach (BcCert c in cadeia.Where(c => !c.IssuerDN.Equivalent(c.SubjectDN)))
                {
                    var pontos = new SBX509Ext.TElCertificateExtensions(c).CRLDistributionPoints;
                    for (int i = 0; i < pontos.Count; i++)
                        for (int j = 0; j < pontos.get_DistributionPoints(i).Name.Count; j++)
                        {
                            string url = pontos.get_DistributionPoints(i).Name.get_Names(j).UniformResourceIdentifier;
                            if (url != null) lcrs.Add(SBHTTPCRL.__Global.Obter(url));
                        }
                }
            return 4096 + cadeia.Sum(c => c.GetEncoded().Length) + lcrs.Sum(l => l.GetEncoded().Length) + (TSPClient != null ? 8192 : 0);
        }

        /// <summary>The DER CMS SignedData over dados (detached), signed at signingTime.</summary>
        internal byte[] Assinar(byte[] dados, DateTime signingTime)
        {
            Asn1EncodableVector atributos = new Asn1EncodableVector(
                new Attribute(CmsAttributes.SigningTime, new DerSet((Asn1Encodable)new Time(signingTime))),
                new Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2,
                    new DerSet((Asn1Encodable)new SigningCertificateV2(new EssCertIDv2(DigestUtilities.CalculateDigest("SHA-256", cert.Bc.GetEncoded()))))));
            if (lcrs.Count > 0)   // adbe-revocationInfoArchival: SEQUENCE { crl [0] SEQUENCE OF CertificateList }
            {
                Asn1Encodable[] l = lcrs.Select(x => (Asn1Encodable)Asn1Object.FromByteArray(x.GetEncoded())).ToArray();
                atributos.Add(new Attribute(new DerObjectIdentifier("1.2.840.113583.1.1.8"),
                    new DerSet((Asn1Encodable)new DerSequence(new DerTaggedObject(true, 0, new DerSequence(l))))));
            }

            CmsSignedDataGenerator gen = new CmsSignedDataGenerator();
            gen.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder()
                .WithSignedAttributeGenerator(new DefaultSignedAttributeTableGenerator(new AttributeTable(atributos)))
                .Build(new Asn1SignatureFactory("SHA256WITHRSA", DotNetUtilities.GetKeyPair(cert.ToX509Certificate2().PrivateKey).Private), cert.Bc));
            gen.AddCertificates(CollectionUtilities.CreateStore(cadeia));
            CmsSignedData cms = gen.Generate(new CmsProcessableByteArray(dados), false);
            if (TSPClient != null)
            {
                SignerInformation si = cms.GetSignerInfos().GetSigners().First();
                byte[] carimbo = TSPClient.ObterCarimbo(si.GetSignature());
                si = SignerInformation.ReplaceUnsignedAttributes(si, new AttributeTable(new Asn1EncodableVector(
                    new Attribute(PkcsObjectIdentifiers.IdAASignatureTimeStampToken, new DerSet(Asn1Object.FromByteArray(carimbo))))));
                cms = CmsSignedData.ReplaceSigners(cms, new SignerInformationStore(si));
            }
            return cms.GetEncoded(Asn1Encodable.Der);
        }
    }
}
