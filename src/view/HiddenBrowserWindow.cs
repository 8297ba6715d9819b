/*
 * A window hosting an off-screen browser of fixed size. It starts loading the url on construction;
 * when the main frame finishes, it reads the page source, hands it to the subclass's OnPageLoaded
 * and closes itself. Both steps run on the window's dispatcher because the load event arrives off
 * the UI thread.
 */
using CefSharp;
using LiveVideoDownload.model.live.dl;
using LiveVideoDownload.util;
using System.Windows;

namespace LiveVideoDownload.view
{
    /// <summary>
    /// 隐藏的浏览器窗口：加载页面，加载结束后交出页面源码并关闭
    /// </summary>
    public abstract class HiddenBrowserWindow : Window
    {
        private readonly CollapsableChromiumWebBrowser browser = new CollapsableChromiumWebBrowser(new Size(390.0, 840.0));

        protected HiddenBrowserWindow(string url)
        {
            this.browser.FrameLoadEnd += Browser_FrameLoadEnd;
            this.browser.Address = url;
            this.Content = this.browser;
        }

        /// <summary>
        /// obj 为是否加载成功，args 为页面 HTML
        /// </summary>
        protected abstract void OnPageLoaded(LiveDownloadNetEventArgs dt);

        private async void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // Only a main-frame load delivers the page, so a finished subframe cannot close the
            // window early.
            if (!e.Frame.IsMain)
            {
                return;
            }
            string html = await this.browser.GetSourceAsync();
            this.Dispatcher.Invoke(() =>
            {
                // Success means HTTP status exactly 200.
                this.OnPageLoaded(new LiveDownloadNetEventArgs("html", e.HttpStatusCode == 200, html));
                this.Close();
            });
        }
    }
}
