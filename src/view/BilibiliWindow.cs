/*
 * Loads a page in a hidden browser and passes the loaded page's data to subscribers of
 * CommandBilibiliWindow before the base class closes the window.
 */
using LiveVideoDownload.model.live.dl;
using System;

namespace LiveVideoDownload.view
{
    /// <summary>
    /// 哔哩哔哩直播间页面
    /// </summary>
    public class BilibiliWindow : HiddenBrowserWindow
    {
        public event EventHandler<LiveDownloadNetEventArgs> CommandBilibiliWindow;

        public BilibiliWindow(string url) : base(url)
        {
        }

        protected override void OnPageLoaded(LiveDownloadNetEventArgs dt)
        {
            this.CommandBilibiliWindow?.Invoke(this, dt);
        }
    }
}
