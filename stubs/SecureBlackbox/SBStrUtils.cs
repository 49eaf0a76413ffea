// Stand-in for SecureBlackbox's SBStrUtils: the two conversions the callers use.
using System.Globalization;
using Org.BouncyCastle.Asn1;

namespace SBStrUtils
{
    public static class __Global
    {
        /// <summary>An OID's DER content bytes in dotted form, e.g. 2.16.76.1.3.2.</summary>
        public static string OIDToStr(byte[] oid)
        {
            byte[] der = new byte[oid.Length + 2];
            der[0] = 0x06;
            der[1] = (byte)oid.Length;
            oid.CopyTo(der, 2);
            return DerObjectIdentifier.GetInstance(der).Id;
        }

        public static string IntToStr(long n) { return n.ToString(CultureInfo.InvariantCulture); }
    }
}
