// Stand-in for SecureBlackbox's SBCRLStorage: a list of CRLs in memory.
using System.Collections.Generic;
using Org.BouncyCastle.X509;

namespace SBCRLStorage
{
    public class TElMemoryCRLStorage
    {
        /// <summary>The CRLs held (BouncyCastle's form).</summary>
        internal List<X509Crl> Lista { get; } = new List<X509Crl>();
        public int Count { get { return Lista.Count; } }
    }
}
