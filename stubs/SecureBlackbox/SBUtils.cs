// Stand-in for SecureBlackbox's SBUtils: the licence call (recorded, grants nothing) and BinaryToString.
using System.Text;

namespace SBUtils
{
    public static class __Global
    {
        /// <summary>The key last given; nothing reads it to license anything.</summary>
        public static string ChaveLicenca { get; private set; }

        public static void SetLicenseKey(string chave) { ChaveLicenca = chave; }

        /// <summary>The bytes as uppercase hex, e.g. {0x0A, 0xFF} gives "0AFF".</summary>
        public static string BinaryToString(byte[] dados)
        {
            StringBuilder s = new StringBuilder();
            foreach (byte b in dados) s.Append(b.ToString("X2"));
            return s.ToString();
        }
    }
}
