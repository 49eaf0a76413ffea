// Stand-in for SecureBlackbox's SBRandom: random numbers from the system's cryptographic generator.
using System;
using System.Security.Cryptography;

namespace SBRandom
{
    public static class __Global
    {
        /// <summary>A random number from 0 to max - 1.</summary>
        public static uint SBRndGenerate(uint max)
        {
            byte[] b = new byte[8];
            using (RandomNumberGenerator r = RandomNumberGenerator.Create()) r.GetBytes(b);
            return max == 0 ? 0 : (uint)(BitConverter.ToUInt64(b, 0) % max);
        }
    }
}
