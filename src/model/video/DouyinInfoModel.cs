/*
 * Declares DouyingInfoModel, whose app property leads through InitialState and RoomStore to room
 * data. It also declares DouyingInfoSaveModel, a flat internal record with id, names, links,
 * flags, dimensions and a DataItemCrop.
 */
using System.IO.Compression;
using System;
using Newtonsoft.Json;
namespace LiveVideoDownload.model.video
{
    public class DouyingInfoModel 
    {
		
		public string _location
		{
			get;
			set;
		}
    
        public App app
		{
			get;
			set;
		}
		
	}

    internal class DouyingInfoSaveModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public string img { get; set; }
        public string link { get; set; }
        public string livelink { get; set; }
        public string avater  { get; set; }

        /// <summary>
        /// created is a DateTime, while onlineusers stays a string, so counts keep whatever text
        /// form they are given.
        /// </summary>
        public DateTime created { get; set; }
        public string onlineusers { get; set; }
        public string title { get; set; }
        public string platform { get; set; }
        public string platform_icon { get; set; }
        public bool isAutoSave { get; set; }
        public bool isAutoWatch { get; set; }

        public int width { get; set; }
        public int height { get; set; }

        public DataItemCrop crop { get; set; }
    }
}
