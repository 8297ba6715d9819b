/*
 * Carries one DataItem to MainWindow's list handler, both for newly added rooms and for rooms
 * loaded at startup.
 */
using System;

namespace LiveVideoDownload.model
{
    public class DataChangeFormEventArgs : EventArgs
    {
        public DataChangeFormEventArgs(DataItem item)
        {
            this.item = item;
        }

        public DataItem item { set; get; }
    }
}
