/*
 * Talks to a licence server and reads live-room pages of six platforms into DataItem records.
 * Every server call goes through post, which packs a JSON payload (by default the saved token
 * file) as compressed Base64 with the action name and reads back a BaseVo. answer turns that reply
 * into a typed result, or null when the server refuses or cannot be reached. heartbeat reports
 * through the CommandFormLiveDownloadNet event instead of returning. QueryParse picks a parser by
 * the dt tag; each parser pulls embedded JSON out of the HTML and builds its item through newItem,
 * and any exception becomes null.
 */
using LiveVideoDownload.model.live.dl.vo;
using LiveVideoDownload.model.video;
using LiveVideoDownload.utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace LiveVideoDownload.model.live.dl
{
    /// <summary>
    /// 服务端接口（授权、登录）与直播间页面解析
    /// </summary>
    public class LiveDownloadNet
    {
        public delegate void CommandFormLiveDownloadNetHandler(object sender, LiveDownloadNetEventArgs dt);
        /// <summary>
        /// heartbeat raises this with the server's message as cmd and the whole BaseVo as obj; both
        /// are null when the call failed.
        /// </summary>
        public event CommandFormLiveDownloadNetHandler CommandFormLiveDownloadNet;
        public event CommandFormLiveDownloadNetHandler CommandFormDataItemListPage;

        public void initServerConnection()
        {
            // The heartbeat runs on a pool thread, so this returns at once and the event fires
            // later on that thread.
            Task.Run(() => this.heartbeat());
        }

        public void heartbeat()
        {
            BaseVo vo = null;
            try
            {
                // A transport or JSON failure leaves vo null, and the event is still raised.
                vo = this.post("heartbeat");
            }
            catch (Exception) { }
            this.CommandFormLiveDownloadNet?.Invoke(this, new LiveDownloadNetEventArgs(vo?.message, vo));
        }

        public GetTrialVo getTrial()
        {
            // On acceptance data.body is read as JSON; refusal or no connection gives null.
            return this.answer("trial", JsonConvert.DeserializeObject<GetTrialVo>);
        }

        public string loginSession()
        {
            // The accepted body is the session id itself, taken as raw text; failure gives the
            // empty string, not null.
            return this.answer("session", body => body) ?? "";
        }

        public GetTokenVo CheckSession(string session)
        {
            // Here the payload is the session wrapped as a session_id object instead of the saved
            // token.
            return this.answer("check", JsonConvert.DeserializeObject<GetTokenVo>, JsonConvert.SerializeObject(new { session_id = session }));
        }

        public void logout()
        {
            // The saved token is sent, and both the answer and any error are ignored.
            try
            {
                this.post("logout");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 服务端接受时读取 data.body，拒绝或无法连接时为 null
        /// </summary>
        private T answer<T>(string action, Func<string, T> read, string payload = null) where T : class
        {
            try
            {
                BaseVo vo = this.post(action, payload);
                // Status 1 means accepted; any other status gives null without calling read. A
                // missing data block or an exception thrown by read also ends as null through the
                // catch.
                return vo.status == 1 ? read(vo.data.body) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private BaseVo post(string action, string payload = null)
        {
            // The token file is read again on every call, so a token written between calls is
            // picked up.
            string file = Path.Combine(Setting.getConfig("data") + "\\local\\", "token.json");
            if (payload == null)
            {
                // With no explicit payload the saved token is sent as it is, or an empty JSON
                // object when none is saved.
                payload = File.Exists(file) ? File.ReadAllText(file) : "{}";
            }
            // The payload is UTF-8 encoded, compressed and Base64 encoded. The action travels as
            // the BaseVi's second field and is also appended to the server address.
            string body = Convert.ToBase64String(BaseVi.CompressBytes(Encoding.UTF8.GetBytes(payload)));
            string result = HttpUtil.Post(Setting.getConfig("server") + action, JsonConvert.SerializeObject(new BaseVi(body, action)));
            // Network and JSON errors reach the caller; answer, heartbeat and logout each catch
            // them.
            return JsonConvert.DeserializeObject<BaseVo>(result);
        }

        /// <summary>
        /// 解析直播间页面：vi.body 为页面 HTML，vi.dt 为平台；读不出时返回 null
        /// </summary>
        public DataItem QueryParse(BaseVi vi)
        {
            try
            {
                // Tags are matched exactly: "ks2" yields platform "kuaishou" and "bilbil" yields
                // "bilibili". An unknown or null tag falls through to null.
                switch (vi.dt)
                {
                    case "douyin":
                        return this.parseDouyin(vi.body);
                    case "huya":
                        return this.parseHuya(vi.body);
                    case "huajiao":
                        return this.parseHuajiao(vi.body);
                    case "ks2":
                        return this.parseKuaishou(vi.body);
                    case "bilbil":
                        return this.parseBilibili(vi.body);
                    case "cc":
                        return this.parseEaseCc(vi.body);
                }
            }
            catch (Exception) { }
            // Any parser exception, such as a missing script or field, is treated like an unknown
            // page.
            return null;
        }

        private DataItem parseDouyin(string html)
        {
            // RENDER_DATA holds URL-encoded JSON, so it is unescaped first. A page without that
            // script gives null text and an exception.
            DouyingInfoModel info = JsonConvert.DeserializeObject<DouyingInfoModel>(Uri.UnescapeDataString(scriptText(html, "RENDER_DATA")));
            RoomInfo roomInfo = info.app.initialState.roomStore.roomInfo;
            Room room = roomInfo.room;
            Flv_pull_url flv = room.stream_url?.flv_pull_url;
            // The room id is the last path segment of _location, so "/7788" gives "7788". The
            // stream is the first present of FULL_HD1, HD1, SD1 and SD2. Only room status 2 counts
            // as live.
            DataItem item = newItem("douyin", info._location.Substring(info._location.LastIndexOf('/') + 1), roomInfo.anchor?.nickname,
                roomInfo.anchor?.avatar_thumb?.url_list?.FirstOrDefault(), room.cover?.url_list?.FirstOrDefault(), room.title,
                room.stats?.user_count_str, flv?.FULL_HD1 ?? flv?.HD1 ?? flv?.SD1 ?? flv?.SD2, room.status == 2);
            item.douyingInfo = info;
            return item;
        }

        private DataItem parseHuya(string html)
        {
            JObject room = readObject(html, "var TT_ROOM_DATA");
            JObject profile = readObject(html, "var TT_PROFILE_INFO");
            // The stream is the first entry of the first data block. A missing hyPlayerConfig or
            // path gives no link.
            JToken stream = readObject(html, "var hyPlayerConfig")?.SelectToken("stream.data[0].gameStreamInfoList[0]");
            string link = stream == null ? null : stream["sFlvUrl"] + "/" + stream["sStreamName"] + "." + stream["sFlvUrlSuffix"] + "?" + stream["sFlvAntiCode"];
            // A room counts as live only when state is exactly "ON".
            return newItem("huya", (string)room["profileRoom"], (string)profile["nick"], (string)profile["avatar"], (string)room["screenshot"],
                (string)room["introduction"], (string)room["totalCount"], link, (string)room["state"] == "ON");
        }

        private DataItem parseHuajiao(string html)
        {
            JObject feed = readObject(html, "var feed =");
            JToken author = feed["author"], info = feed["feed"];
            string link = (string)info["m3u8"];
            // No status field is read: a non-empty m3u8 address alone marks the room live.
            return newItem("huajiao", (string)author["uid"], (string)author["nickname"], (string)author["avatar"], (string)info["image"],
                (string)info["title"], (string)info["watches"], link, !string.IsNullOrEmpty(link));
        }

        private DataItem parseKuaishou(string html)
        {
            // A page without the marker gives a null JObject, and ToObject then throws.
            GraphqlServerClient client = readObject(html, "window.__APOLLO_STATE__").ToObject<KuaiShouInfoBrowserModel>().clients.graphqlServerClient;
            var json = client.live?.liveStream?.json;
            // The first play URL is the link. A page without live data gives null, and the room is
            // then marked not live.
            string link = json?.playUrls?.FirstOrDefault()?.url;
            return newItem("kuaishou", client.User.id, client.User.name, client.User.avatar, json?.coverUrl, json?.caption,
                client.User.watchingCount, link, link != null);
        }

        private DataItem parseBilibili(string html)
        {
            JObject neptune = readObject(html, "window.__NEPTUNE_IS_MY_WAIFU__");
            JToken room = neptune.SelectToken("roomInfoRes.data.room_info");
            JToken anchor = neptune.SelectToken("roomInfoRes.data.anchor_info.base_info");
            JToken codec = neptune.SelectToken("roomInitRes.data.playurl_info.playurl.stream[0].format[0].codec[0]");
            string link = codec == null ? null : (string)codec["url_info"][0]["host"] + codec["base_url"] + codec["url_info"][0]["extra"];
            // The room id comes from roomInitRes and the rest from roomInfoRes; live_status 1
            // means live. Numeric tokens are cast to string, so room_id 21452505 becomes
            // "21452505".
            return newItem("bilibili", (string)neptune.SelectToken("roomInitRes.data.room_id"), (string)anchor["uname"], (string)anchor["face"],
                (string)room["cover"], (string)room["title"], (string)room["online"], link, (int)room["live_status"] == 1);
        }

        private DataItem parseEaseCc(string html)
        {
            JToken live = JObject.Parse(scriptText(html, "__NEXT_DATA__")).SelectToken("props.pageProps.roomInfoInitData.live");
            CcResolution resolution = live["quickplay"]?.ToObject<CcQuickplay>()?.resolution;
            // Resolutions are tried from blueray down to standard, and within a CDN ks is tried
            // before ali; the first non-null wins.
            CcCdn cdn = resolution?.blueray?.cdn ?? resolution?.ultra?.cdn ?? resolution?.high?.cdn ?? resolution?.standard?.cdn;
            string link = cdn?.ks ?? cdn?.ali;
            // The id gets a "cc" prefix, so cuteid 361433 gives cc361433.
            return newItem("cc", "cc" + live["cuteid"], (string)live["nickname"], (string)live["purl"], (string)live["cover"],
                (string)live["title"], (string)live["visitor"], link, link != null);
        }

        /// <summary>
        /// livestatus is 1 for live and 2 otherwise. The link is kept only for a live room, so a
        /// room that is not live always has a null livelink.
        /// </summary>
        private static DataItem newItem(string platform, string id, string name, string avater, string img, string title, string onlineusers, string livelink, bool live)
        {
            return new DataItem()
            {
                platform = platform,
                id = id,
                name = name,
                avater = avater,
                img = img,
                title = title,
                onlineusers = onlineusers,
                livestatus = live ? 1 : 2,
                livelink = live ? livelink : null,
            };
        }

        private static string scriptText(string html, string id)
        {
            // The lazy, single-line match takes the text of the first script tag whose attributes
            // contain id="<id>".
            Match match = Regex.Match(html, "<script[^>]*id=\"" + id + "\"[^>]*>(.*?)</script>", RegexOptions.Singleline);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// 读取页面中 marker 之后的第一个 JS 对象
        /// </summary>
        private static JObject readObject(string html, string marker)
        {
            int index = html.IndexOf(marker);
            if (index == -1)
            {
                return null;
            }
            // Reading starts at the first brace after the marker. JObject.Load stops after that
            // one object, so trailing script such as ;(function(){})() is ignored. Unquoted keys
            // like html5: 1 are also accepted by JsonTextReader.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(html.Substring(html.IndexOf('{', index)))))
            {
                return JObject.Load(reader);
            }
        }
    }
}
