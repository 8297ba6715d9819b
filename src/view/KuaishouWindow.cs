/*
 * A hidden browser window for one room page; its OnPageLoaded override re-raises the data
 * unchanged as CommandKuaishouWindow and drops it when there are no subscribers.
 */
using LiveVideoDownload.model.live.dl;
using System;

namespace LiveVideoDownload.view
{
    /// <summary>
    /// 快手直播间页面
    /// </summary>
    public class KuaishouWindow : HiddenBrowserWindow
    {
        public event EventHandler<LiveDownloadNetEventArgs> CommandKuaishouWindow;

        public KuaishouWindow(string url) : base(url)
        {
        }

        protected override void OnPageLoaded(LiveDownloadNetEventArgs dt)
        {
            this.CommandKuaishouWindow?.Invoke(this, dt);
        }
    }
}
