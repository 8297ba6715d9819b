// Stand-in for CefSharp (CefSharp.Wpf), which no package registry here serves.
// It is not a browser: it fetches the page's HTML over HTTP and runs no script.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp
{
    /// <summary>
    /// Empty in this stub. The CefSharp Cookie carries name, value, domain and path.
    /// </summary>
    public class Cookie
    {
    }

    public interface ICookieVisitor : IDisposable
    {
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    public interface IFrame
    {
        bool IsMain { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame, int httpStatusCode)
        {
            Frame = frame;
            HttpStatusCode = httpStatusCode;
        }

        public IFrame Frame { get; }

        /// <summary>0 when the page could not be reached.</summary>
        public int HttpStatusCode { get; }
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control
    {
        private string address;
        private bool created;
        private string source = "";

        /// <summary>Raised on a background thread once the page has been fetched (or failed).</summary>
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>The page to load; loading starts once the browser is created.</summary>
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                if (created)
                {
                    Load();
                }
            }
        }

        protected void CreateOffscreenBrowser(Size size)
        {
            created = true;
            if (address != null)
            {
                Load();
            }
        }

        public Task<string> GetSourceAsync()
        {
            return Task.FromResult(source);
        }

        private void Load()
        {
            string url = address;
            Task.Run(() =>
            {
                int status = 200;
                try
                {
                    using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                    {
                        source = client.DownloadString(url);
                    }
                }
                catch (WebException e)
                {
                    source = "";
                    status = (int?)(e.Response as HttpWebResponse)?.StatusCode ?? 0;
                }
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(new MainFrame(), status));
            });
        }

        /// <summary>The stand-in loads only the page itself, never its subframes: its one frame is the main frame.</summary>
        private sealed class MainFrame : IFrame
        {
            public bool IsMain => true;
        }
    }
}
