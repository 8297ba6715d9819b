/*
 * A hidden browser window for one room page; its OnPageLoaded override re-raises the data
 * unchanged as CommandEaseCcWindow and drops it when there are no subscribers.
 */
using LiveVideoDownload.model.live.dl;
using System;

namespace LiveVideoDownload.view
{
    /// <summary>
    /// 网易CC直播间页面
    /// </summary>
    public class EaseCcWindow : HiddenBrowserWindow
    {
        public event EventHandler<LiveDownloadNetEventArgs> CommandEaseCcWindow;

        public EaseCcWindow(string url) : base(url)
        {
        }

        protected override void OnPageLoaded(LiveDownloadNetEventArgs dt)
        {
            this.CommandEaseCcWindow?.Invoke(this, dt);
        }
    }
}
