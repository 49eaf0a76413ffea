// Stand-in for SecureBlackbox's SBOCSPClient: an OCSP response read with BouncyCastle.
using Org.BouncyCastle.Ocsp;

namespace SBOCSPClient
{
    public class TElOCSPResponse
    {
        /// <summary>The signed answer inside the response; null until loaded.</summary>
        internal BasicOcspResp Basica { get; private set; }

        /// <summary>Reads a DER OCSPResponse; throws when it is not one.</summary>
        public void Load(byte[] dados, int inicio, int tamanho)
        {
            byte[] b = new byte[tamanho];
            System.Array.Copy(dados, inicio, b, 0, tamanho);
            Basica = (BasicOcspResp)new OcspResp(b).GetResponseObject();
        }
    }
}
