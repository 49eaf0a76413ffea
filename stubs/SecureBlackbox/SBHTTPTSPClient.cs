// Stand-in for SecureBlackbox's SBHTTPTSPClient: an RFC 3161 timestamp client over HTTP, built on BouncyCastle.
using System;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using SBHTTPSClient;
using SBTSPClient;

namespace SBHTTPTSPClient
{
    public class TElHTTPTSPClient : TElCustomTSPClient
    {
        public string URL { get; set; } = "";
        public TElHTTPSClient HTTPClient { get; set; }

        internal override byte[] ObterCarimbo(byte[] dados)
        {
            // Only this one HashAlgorithm value is handled, and any other throws; SecureBlackbox's
            // client also accepts other digest algorithms.
            if (HashAlgorithm != 28929)
                throw new NotSupportedException("Algoritmo de hash não suportado: " + HashAlgorithm);
            TimeStampRequestGenerator gen = new TimeStampRequestGenerator();
            gen.SetCertReq(true);
            TimeStampRequest req = gen.Generate(TspAlgorithms.Sha256, DigestUtilities.CalculateDigest("SHA-256", dados),
                new BigInteger(64, new SecureRandom()));
            byte[] resposta = (HTTPClient ?? new TElHTTPSClient()).Post(URL, "application/timestamp-query", req.GetEncoded());
            TimeStampResponse resp = new TimeStampResponse(resposta);
            resp.Validate(req);
            if (resp.TimeStampToken == null)
                throw new Exception("Carimbo do tempo recusado pelo servidor: " + (resp.GetStatusString() ?? resp.Status.ToString()));
            return resp.TimeStampToken.GetEncoded();
        }
    }
}
