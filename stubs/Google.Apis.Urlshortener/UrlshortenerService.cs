// Stand-in for Google.Apis.Urlshortener.v1 (goo.gl): shortens and expands locally, no address is called.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Google.Apis.Services;
using Google.Apis.Urlshortener.v1.Data;

namespace Google
{
    public class GoogleApiException : Exception
    {
        public GoogleApiException(string serviceName, string message) : base(serviceName + ": " + message) { }
    }
}

namespace Google.Apis.Services
{
    public abstract class BaseClientService
    {
        public class Initializer
        {
            /// <summary>Recorded only; the local shortener needs no key.</summary>
            public string ApiKey { get; set; }
        }
    }
}

namespace Google.Apis.Urlshortener.v1.Data
{
    public class Url
    {
        /// <summary>The short address, https://goo.gl/&lt;code&gt;.</summary>
        public string Id { get; set; }
        public string LongUrl { get; set; }
    }
}

namespace Google.Apis.Urlshortener.v1
{
    public class UrlshortenerService : BaseClientService
    {
        private readonly UrlResource _url = new UrlResource();

        public UrlshortenerService(Initializer initializer) { }

        public UrlResource Url { get { return _url; } }
    }

    /// <summary>
    /// Short ids and their long addresses are kept, one "code TAB long" per line, in
    /// Urlshortener\urls.txt under the user's local application data, so another process of the
    /// same user expands what this one shortened.
    /// </summary>
    public class UrlResource
    {
        private const string PREFIXO = "https://goo.gl/";

        private static string Arquivo
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Urlshortener");
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, "urls.txt");
            }
        }

        public Request Insert(Url body)
        {
            return new Request(delegate
            {
                // The code comes from the address itself, so the same address always gets the same id.
                byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(body.LongUrl));
                string codigo = Convert.ToBase64String(hash, 0, 6).Replace('+', '-').Replace('/', '_');
                if (Procura(codigo) == null)
                    File.AppendAllText(Arquivo, codigo + "\t" + body.LongUrl + "\n");
                return new Url { Id = PREFIXO + codigo, LongUrl = body.LongUrl };
            });
        }

        public Request Get(string shortUrl)
        {
            return new Request(delegate
            {
                string longo = Procura(shortUrl.Substring(shortUrl.LastIndexOf('/') + 1));
                if (longo == null)
                    throw new GoogleApiException("urlshortener", "Not Found: " + shortUrl);
                return new Url { Id = shortUrl, LongUrl = longo };
            });
        }

        private static string Procura(string codigo)
        {
            if (!File.Exists(Arquivo))
                return null;
            foreach (string linha in File.ReadAllLines(Arquivo))
                if (linha.StartsWith(codigo + "\t", StringComparison.Ordinal))
                    return linha.Substring(codigo.Length + 1);
            return null;
        }

        public class Request
        {
            private readonly Func<Url> _executa;

            internal Request(Func<Url> executa) { _executa = executa; }

            public Url Execute() { return _executa(); }
        }
    }
}
