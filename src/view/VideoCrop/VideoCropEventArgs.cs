/*
 * Carries a command string plus an object and optional extra arguments for crop events.
 */
using System;

namespace LiveVideoDownload.view.VideoCrop
{

    public class VideoCropEventArgs : EventArgs
    {
        public VideoCropEventArgs(String cmd,Object obj, Object args=null)
        {
            this.cmd = cmd;
            this.obj = obj;
            // Omitting args leaves the property at its null default.
            if (args!=null)
            {
                this.args = args;
            }
        }
        public String cmd { set; get; }
        public Object args { set; get; }

        public Object obj { set; get; }

    }
}
