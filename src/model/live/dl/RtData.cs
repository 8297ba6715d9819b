/*
 * BaseVo pairs an integer status, a message and a timestamp with an RtData payload holding body
 * and dt strings, an expiry time and a trial string.
 */
using System;

namespace LiveVideoDownload.model.live.dl
{
    public class BaseVo
    {
        public int status { get; set; }

        public string message { get; set; }

        public DateTime timestamp { get; set; }

        public RtData data { get; set; }
    }

    public class RtData
    {
        public string body { get; set; }

        public string dt { get; set; }

        public DateTime expired { get; set; }

        public string trial { get; set; }
    }
}
