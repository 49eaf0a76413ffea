/*
 * Shortens a long URL through the Google URL Shortener API, or expands a goo.gl short URL back to
 * its long URL. One UrlshortenerService is kept in a static field. The first instance constructed
 * creates it, and later instances reuse it. Errors from the Google API are rethrown as a plain
 * Exception that carries the original exception's text.
 */
namespace AssinaSeldeTiaCore
{
    using System;
    using System.Text.RegularExpressions;
    using Google.Apis.Services;
    using Google.Apis.Urlshortener.v1;
    using Google.Apis.Urlshortener.v1.Data;

    public class UrlShortener
    {
        private static readonly Regex ShortUrlRegex = new Regex("^http[s]?://goo.gl/", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static UrlshortenerService service;

        public UrlShortener()
        {
            if (service == null)
            {
                service = new UrlshortenerService(new BaseClientService.Initializer() { ApiKey = "YOUR_API_KEY" });
            }
        }

        /// <summary>
        /// A null or empty url returns "" without calling the service.
        /// </summary>
        public string GetShortURL(string url)
        {
            string shortenedUrl = "";

            if (string.IsNullOrEmpty(url))
            {
                return shortenedUrl;
            }

            try
            {
                if (IsShortUrl(url))
                {
                    // Already a short URL: return the expanded long URL
                    var expandUrlRequest = service.Url.Get(url);
                    var expandUrlResponse = expandUrlRequest.Execute();

                    var longUrl = expandUrlResponse.LongUrl;
                    return longUrl;
                }

                // Creates the URL object to insert.
                Url url1 = new Url
                {
                    LongUrl = url
                };

                // Inserts the URL.
                url1 = service.Url.Insert(url1).Execute();
                // The Id of the inserted resource holds the new short URL.
                shortenedUrl = url1.Id;
                return shortenedUrl;
            }
            catch (Google.GoogleApiException ex)
            {
                throw new Exception(ex.ToString());
            }
        }

        private static bool IsShortUrl(string url)
        {
            return ShortUrlRegex.IsMatch(url);
        }
    }
}
