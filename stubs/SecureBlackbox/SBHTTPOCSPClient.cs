// Stand-in for SecureBlackbox's SBHTTPOCSPClient.
namespace SBHTTPOCSPClient
{
    public static class __Global
    {
        /// <summary>
        /// Registers nothing: this stand-in's validator asks no OCSP responder (the callers that validate turn
        /// CheckOCSP off, and the test PKI has no responder).
        /// </summary>
        public static void RegisterHTTPOCSPClientFactory() { }
    }
}
