/*
 * Stands in for the remote server in tests. An HttpListener on the configured "server" prefix
 * accepts requests on a background task. For each request it unpacks the posted BaseVi, records
 * the action and payload, and replies with whatever the answer callback returns for that action.
 */
using LiveVideoDownload.model;
using LiveVideoDownload.model.live.dl;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LiveVideoDownload.Tests
{
    /// <summary>
    /// Plays the vendor's server on the tests' `server` setting: answers each posted BaseVi with answer(action).
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <summary>The action and the decoded payload of each request.</summary>
        public readonly BlockingCollection<Tuple<string, string>> Requests = new BlockingCollection<Tuple<string, string>>();

        public TestServer(Func<string, string> answer)
        {
            listener.Prefixes.Add(Setting.getConfig("server"));
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once Dispose has closed the listener, so this catch is how
                    // the loop ends.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    BaseVi vi = JsonConvert.DeserializeObject<BaseVi>(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // The posted body field holds gzip data encoded as Base64, and both layers are
                    // undone to get the plain text.
                    using (GZipStream gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(vi.body)), CompressionMode.Decompress))
                    {
                        // The request is recorded before the reply is written, so a test blocked
                        // on Requests sees it as soon as it arrives.
                        Requests.Add(Tuple.Create(vi.dt, new StreamReader(gzip, Encoding.UTF8).ReadToEnd()));
                    }
                    byte[] body = Encoding.UTF8.GetBytes(answer(vi.dt));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public static string Refuse(string action)
        {
            // The action is ignored: every refusal is the same status-0 reply with null data.
            return "{\"status\":0,\"message\":\"expred\",\"data\":null}";
        }

        public static string Accept(string body)
        {
            return JsonConvert.SerializeObject(new { status = 1, message = "ok", data = new { body, dt = "" } });
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
