/*
 * Turns a room's stored link into a freshly parsed room and can write it to disk as JSON.
 * ParseLiveRoom picks a platform from the link, downloads the page and hands it to the
 * LiveDownloadNet in liveNet, which has to be set first. On success the parsed room takes over the
 * old link, created time and status and replaces the held item. saveData then writes that item to
 * the data folder's config directory, one file per room id.
 */
using LiveVideoDownload.model.inc;
using LiveVideoDownload.model.video;
using LiveVideoDownload.utils;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;

namespace LiveVideoDownload.model
{
    public class Video
    {
        /// <summary>
        /// After a successful ParseLiveRoom this holds the parsed room, so a later saveData writes
        /// the new data.
        /// </summary>
        private DataItem item;

        public Video(DataItem item)
        {
            this.item = item;
        }

        public live.dl.LiveDownloadNet liveNet { get; set; }

        /// <summary>
        /// 下载直播间页面并解析；失败时返回没有 id 的 DataItem
        /// </summary>
        public DataItem ParseLiveRoom(bool save)
        {
            DataItem room = null;
            try
            {
                // The first of these names found in the link decides the platform. A link naming
                // none gives null, which QueryParse matches to no case, so the call ends in the
                // blank result.
                string platform = new[] { "douyin", "huya", "huajiao" }.FirstOrDefault(this.item.link.Contains);
                // Any failure here, such as a failed download or an unset liveNet, is swallowed
                // and leaves room null.
                room = this.liveNet.QueryParse(new ksHtmlParseVi(platform, HttpUtil.Get(this.item.link)));
            }
            catch (Exception) { }
            // An empty id counts as failure too. The caller gets a blank DataItem, and this.item
            // keeps the old room.
            if (room == null || string.IsNullOrEmpty(room.id))
            {
                return new DataItem();
            }
            // The page knows nothing of these local fields, so they are copied from the old item
            // before it is replaced.
            room.link = this.item.link;
            room.created = this.item.created;
            room.status = this.item.status;
            this.item = room;
            if (save)
            {
                this.saveData();
            }
            return room;
        }

        public void saveData()
        {
            string dpath = Setting.getConfig("data") + "\\config\\";
            Directory.CreateDirectory(dpath);
            // Only the fields listed here are written; livestatus, status and the parsed page data
            // are not kept.
            DouyingInfoSaveModel model = new DouyingInfoSaveModel()
            {
                id = this.item.id,
                name = this.item.name,
                img = this.item.img,
                link = this.item.link,
                livelink = this.item.livelink,
                avater = this.item.avater,
                created = this.item.created,
                onlineusers = this.item.onlineusers,
                title = this.item.title,
                platform = this.item.platform,
                platform_icon = this.item.platform_icon,
                isAutoSave = this.item.isAutoSave,
                isAutoWatch = this.item.isAutoWatch,
                width = this.item.width,
                height = this.item.height,
                crop = this.item.crop,
            };
            // The room id names the file, so saving a room with the same id overwrites its earlier
            // file.
            File.WriteAllText(Path.Combine(dpath, this.item.id + ".json"), JsonConvert.SerializeObject(model));
        }
    }
}
