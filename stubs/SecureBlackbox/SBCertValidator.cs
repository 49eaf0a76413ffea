// Stand-in for SecureBlackbox's SBCertValidator: builds a certificate's chain and checks it (times, issuers, CRLs) with BouncyCastle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using SBCRLStorage;
using SBCustomCertStorage;
using SBOCSPClient;
using SBX509;
using SBX509Ext;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBCertValidator
{
    public enum TSBCertificateValidity { cvOk, cvSelfSigned, cvInvalid, cvStorageError, cvChainUnvalidated }

    public class TElX509CertificateValidator
    {
        // Reason bits, as CertificadoUtils.retornaValidity names them.
        internal const int AutoAssinado = 1, Revogado = 2, AindaNaoValido = 4, Expirado = 8,
            EmissorNaoEncontrado = 32, EmissorNaoCA = 64, LCRIndisponivel = 128;

        private readonly List<BcCert> confiaveis = new List<BcCert>();
        private readonly List<BcCert> conhecidos = new List<BcCert>();
        private readonly List<X509Crl> crls = new List<X509Crl>();

        public bool CheckCRL { get; set; } = true;
        /// <summary>Recorded only: this stand-in asks no OCSP responder (see SBHTTPOCSPClient).</summary>
        public bool CheckOCSP { get; set; }
        /// <summary>When false, a certificate that is itself trusted is valid without checking its chain.</summary>
        public bool ForceCompleteChainValidationForTrusted { get; set; }

        /// <summary>Trusts the system's root stores and knows the intermediate ("CA") ones, of the user and the machine.</summary>
        public void InitializeWinStorages()
        {
            foreach (StoreLocation local in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                Ler(new X509Store(StoreName.Root, local), confiaveis);
                Ler(new X509Store(StoreName.CertificateAuthority, local), conhecidos);
            }
        }

        private static void Ler(X509Store store, List<BcCert> destino)
        {
            store.Open(OpenFlags.ReadOnly);
            X509CertificateParser p = new X509CertificateParser();
            foreach (X509Certificate2 c in store.Certificates) destino.Add(p.ReadCertificate(c.RawData));
            store.Close();
        }

        public void AddTrustedCertificates(TElCustomCertStorage s) { Adicionar(s, confiaveis); }
        public void AddKnownCertificates(TElCustomCertStorage s) { Adicionar(s, conhecidos); }
        public void AddKnownCRLs(TElMemoryCRLStorage s) { crls.AddRange(s.Lista); }
        /// <summary>Takes the answer and does not use it: CheckOCSP is not applied here.</summary>
        public void AddKnownOCSPResponses(TElOCSPResponse r) { }

        private static void Adicionar(TElCustomCertStorage s, List<BcCert> destino)
        {
            for (int i = 0; i < s.Count; i++)
                if (s.get_Certificates(i).Bc != null) destino.Add(s.get_Certificates(i).Bc);
        }

        /// <summary>
        /// cvOk; cvSelfSigned (reason 1) for an untrusted self-signed certificate; cvInvalid with the certificate's
        /// own reason bits; cvChainUnvalidated with the bits of the CA certificates above it.
        /// </summary>
        public void Validate(TElX509Certificate cert, ref TSBCertificateValidity validity, ref int reason)
        {
            int proprio = 0, cadeia = 0;
            BcCert c = cert.Bc;
            if (c == null) throw new ArgumentException("Certificado vazio");
            if (ForceCompleteChainValidationForTrusted || !Confiavel(c))
                for (int nivel = 0; c != null && nivel < 16; nivel++)
                {
                    int r = c.IsValid(DateTime.UtcNow) ? 0 : DateTime.UtcNow < c.NotBefore ? AindaNaoValido : Expirado;
                    BcCert emissor = null;
                    if (nivel == 0 || !Confiavel(c))   // a trusted CA ends the chain
                    {
                        if (AssinadoPor(c, c)) { if (!Confiavel(c)) r |= AutoAssinado; }
                        else if ((emissor = Emissor(c)) == null) r |= EmissorNaoEncontrado;
                        else
                        {
                            bool[] uso = emissor.GetKeyUsage();
                            if (emissor.GetBasicConstraints() < 0 || (uso != null && !uso[5])) r |= EmissorNaoCA;
                            if (CheckCRL) r |= Revogacao(c, emissor);
                        }
                    }
                    if (nivel == 0) proprio = r; else cadeia |= r;
                    c = emissor;
                }
            reason = proprio != 0 ? proprio : cadeia;
            validity = (proprio & AutoAssinado) != 0 ? TSBCertificateValidity.cvSelfSigned
                : proprio != 0 ? TSBCertificateValidity.cvInvalid
                : cadeia != 0 ? TSBCertificateValidity.cvChainUnvalidated : TSBCertificateValidity.cvOk;
        }

        private bool Confiavel(BcCert c) { return confiaveis.Contains(c); }

        private static bool AssinadoPor(BcCert c, BcCert emissor)
        {
            if (!c.IssuerDN.Equivalent(emissor.SubjectDN)) return false;
            try { c.Verify(emissor.GetPublicKey()); return true; }
            catch (Exception) { return false; }
        }

        /// <summary>The issuer among the trusted and known certificates, or else from the certificate's AIA when allowed.</summary>
        private BcCert Emissor(BcCert c)
        {
            BcCert e = confiaveis.Concat(conhecidos).FirstOrDefault(x => AssinadoPor(c, x));
            if (e != null || !SBHTTPCertRetriever.__Global.Registrado) return e;
            foreach (string url in EmissoresAIA(c))
            {
                try { conhecidos.AddRange(SBHTTPCertRetriever.__Global.Obter(url)); }
                catch (Exception) { continue; }
                e = conhecidos.FirstOrDefault(x => AssinadoPor(c, x));
                if (e != null) break;
            }
            return e;
        }

        /// <summary>Revogado, LCRIndisponivel, or 0 (also when the certificate names no CRL).</summary>
        private int Revogacao(BcCert c, BcCert emissor)
        {
            List<string> pontos = PontosLCR(c);
            if (pontos.Count == 0) return 0;
            X509Crl crl = crls.FirstOrDefault(x => Serve(x, emissor));
            for (int i = 0; crl == null && i < pontos.Count && SBHTTPCRL.__Global.Registrado; i++)
            {
                try
                {
                    X509Crl baixada = SBHTTPCRL.__Global.Obter(pontos[i]);
                    crls.Add(baixada);
                    if (Serve(baixada, emissor)) crl = baixada;
                }
                catch (Exception) { }
            }
            return crl == null ? LCRIndisponivel : crl.IsRevoked(c) ? Revogado : 0;
        }

        /// <summary>A CRL of that issuer, signed by it and not past its next update.</summary>
        private static bool Serve(X509Crl crl, BcCert emissor)
        {
            if (!crl.IssuerDN.Equivalent(emissor.SubjectDN) || (crl.NextUpdate != null && crl.NextUpdate.Value < DateTime.UtcNow)) return false;
            try { crl.Verify(emissor.GetPublicKey()); return true; }
            catch (Exception) { return false; }
        }

        private static List<string> PontosLCR(BcCert c)
        {
            TElCRLDistributionPointsExtension dp = new TElCertificateExtensions(c).CRLDistributionPoints;
            List<string> r = new List<string>();
            for (int i = 0; i < dp.Count; i++)
            {
                TElGeneralNames n = dp.get_DistributionPoints(i).Name;
                for (int j = 0; j < n.Count; j++)
                    if (n.get_Names(j).UniformResourceIdentifier != null) r.Add(n.get_Names(j).UniformResourceIdentifier);
            }
            return r;
        }

        private static IEnumerable<string> EmissoresAIA(BcCert c)
        {
            var v = c.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (v == null) yield break;
            foreach (AccessDescription a in AuthorityInformationAccess.GetInstance(X509ExtensionUtilities.FromExtensionValue(v)).GetAccessDescriptions())
                if (a.AccessMethod.Equals(AccessDescription.IdADCAIssuers) && a.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                    yield return DerIA5String.GetInstance(a.AccessLocation.Name).GetString();
        }
    }
}
