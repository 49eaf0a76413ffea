// Stand-in for SecureBlackbox's SBHTTPSClient: the proxy settings an HTTP request goes through.
using System.Net;

namespace SBHTTPSClient
{
    public class TElHTTPSClient
    {
        public string HTTPProxyHost { get; set; } = "";
        public int HTTPProxyPort { get; set; } = 3128;
        public string HTTPProxyUsername { get; set; } = "";
        public string HTTPProxyPassword { get; set; } = "";

        /// <summary>A POST of corpo to url (through the proxy when one is set); the answer's body.</summary>
        internal byte[] Post(string url, string tipo, byte[] corpo)
        {
            WebClient wc = new WebClient();
            if (!string.IsNullOrEmpty(HTTPProxyHost))
            {
                wc.Proxy = new WebProxy(HTTPProxyHost, HTTPProxyPort);
                if (!string.IsNullOrEmpty(HTTPProxyUsername))
                    wc.Proxy.Credentials = new NetworkCredential(HTTPProxyUsername, HTTPProxyPassword);
            }
            else
                wc.Proxy = null;
            wc.Headers[HttpRequestHeader.ContentType] = tipo;
            using (wc) return wc.UploadData(url, "POST", corpo);
        }
    }
}
