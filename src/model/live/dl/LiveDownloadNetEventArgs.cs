/*
 * Event data holding a command name, a payload and optional extra arguments; MainWindow reads cmd
 * and obj, e.g. cmd logined with a bool obj.
 */
using System;

namespace LiveVideoDownload.model.live.dl
{
    public class LiveDownloadNetEventArgs : EventArgs
    {
        public LiveDownloadNetEventArgs(String cmd, Object obj, Object args = null)
        {
            this.cmd = cmd;
            this.obj = obj;
            if (args != null)
            {
                this.args = args;
            }
        }
        public String cmd { set; get; }
        public Object args { set; get; }

        public Object obj { set; get; }
    }
}
