/*
 * Plain data classes, without SetProperty, that bundle text entries with audio, speed and
 * thumbnail items.
 */
using System;
using System.Collections.Generic;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropVideoUpdateList
    {
        /// <summary>
        /// Not initialized here, so these four properties stay null until assigned.
        /// </summary>
        public VideoCropVideoUpdateTextList  TextList { get; set; }   


        public VideoCropAudioItem  AudioItem { get; set; }

        public VideoCropVideoSpeedItem  SpeedItem { get; set; }

        public VideoCropThumbItem  ThumbItem { get; set; }
    }

    
    public class VideoCropVideoUpdateTextList
    {
        public List<TextList> textLists;
        public VideoCropVideoUpdateTextList()
        {
            // Starts empty rather than null, so callers can add entries right away.
            this.textLists = new List<TextList>();
        }
    }

    public class TextList
    {
        public int TimeLen { get; set; }
        public string Content { get; set; }

        /// <summary>
        /// An int here, unlike the string Location on the text item.
        /// </summary>
        public int location { get; set; }
        public int Sec { get; set; }

        public String Color { get; set; }

        public int Fontsize { get; set; }
    }
}
