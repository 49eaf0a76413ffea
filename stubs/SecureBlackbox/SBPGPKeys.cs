// Stand-in for SecureBlackbox's SBPGPKeys: an OpenPGP secret key, read with BouncyCastle.
using System.IO;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace SBPGPKeys
{
    public class TElPGPSecretKey
    {
        internal PgpSecretKey Chave;
        internal PgpPrivateKey Privada;

        public string Passphrase { get; set; } = "";

        /// <summary>The first signing key of a secret key ring (armoured or binary), opened with Passphrase.</summary>
        public void LoadFromStream(Stream s)
        {
            foreach (PgpSecretKeyRing r in new PgpSecretKeyRingBundle(PgpUtilities.GetDecoderStream(s)).GetKeyRings())
                foreach (PgpSecretKey k in r.GetSecretKeys())
                    if (k.IsSigningKey)
                    {
                        Privada = k.ExtractPrivateKey(Passphrase.ToCharArray());
                        Chave = k;
                        return;
                    }
            throw new PgpException("O arquivo não contém chave secreta PGP de assinatura");
        }
    }
}
