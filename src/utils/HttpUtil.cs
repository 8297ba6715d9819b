/*
 * Blocking GET and JSON POST helpers that return the response body as a string; each call builds
 * its own WebClient that decodes UTF-8, sends a desktop browser User-Agent and is disposed when
 * the call ends.
 */
using System.Net;
using System.Text;

namespace LiveVideoDownload.utils
{
    public static class HttpUtil
    {
        public static string Get(string url)
        {
            using (WebClient client = CreateClient())
            {
                // Failed requests and HTTP error statuses surface as WebException from WebClient.
                return client.DownloadString(url);
            }
        }

        public static string Post(string url, string json)
        {
            using (WebClient client = CreateClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(url, json);
            }
        }

        private static WebClient CreateClient()
        {
            WebClient client = new WebClient() { Encoding = Encoding.UTF8 };
            client.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
            return client;
        }
    }
}
