/*
 * Tests how live-room pages become DataItem records and how the add-room form reacts. Fixed pages
 * for each platform go through QueryParse, and each result is flattened into one pipe-joined line
 * so a single string can be compared. Other tests drive DataItemAddWindowModel through its static
 * StartCheckCommand, or call its private page-loaded handlers by reflection. They then check the
 * message, the form state and the saved room files.
 */
using LiveVideoDownload.model;
using LiveVideoDownload.model.inc;
using LiveVideoDownload.model.live.dl;
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace LiveVideoDownload.Tests
{
    public class AddRoomTests
    {
        /// <summary>
        /// Lets fixtures be written with single quotes: every ' becomes ", so no fixture text can
        /// hold a real apostrophe.
        /// </summary>
        private static string Json(string text)
        {
            return text.Replace('\'', '"');
        }

        /// <summary>
        /// A status of 2 gives a live room; any other value, such as 4, gives one that is not live
        /// and has no link. The JSON is URL-escaped because the parser unescapes RENDER_DATA.
        /// </summary>
        private static string DouyinPage(int status)
        {
            return "<html><script id=\"RENDER_DATA\" type=\"application/json\">" + Uri.EscapeDataString(Json(
                "{'_location':'/7788','app':{'initialState':{'roomStore':{'roomInfo':{'room':{'status':" + status + ",'title':'晚间直播'," +
                "'cover':{'url_list':['http://img/c.jpg']},'stream_url':{'flv_pull_url':{'FULL_HD1':'http://pull/7788.flv'}}," +
                "'stats':{'user_count_str':'1.2万'}},'anchor':{'nickname':'小蓝','avatar_thumb':{'url_list':['http://img/a.jpg']}}}}}}}"))
                + "</script></html>";
        }

        /// <summary>
        /// hyPlayerConfig keeps an unquoted key, html5: 1, which the JSON reader has to accept.
        /// </summary>
        private static readonly string HuyaPage = Json("<script>var TT_ROOM_DATA = {'state':'ON','profileRoom':'520','introduction':'王者'," +
            "'screenshot':'http://img/s.jpg','totalCount':'888'};\nvar TT_PROFILE_INFO = {'nick':'虎牙主播','avatar':'http://img/h.jpg'};\n" +
            "var hyPlayerConfig = {\n html5: 1,\n stream: {'data':[{'gameStreamInfoList':[{'sFlvUrl':'http://al.flv.huya.com/src'," +
            "'sStreamName':'abc','sFlvUrlSuffix':'flv','sFlvAntiCode':'wsSecret=1'}]}]}\n};</script>");

        private static readonly string HuajiaoPage = Json("<script>var feed = {'feed':{'title':'花椒','image':'http://img/f.jpg','watches':'66'," +
            "'m3u8':'http://pl.huajiao/1.m3u8'},'author':{'uid':'1001','nickname':'花椒主播','avatar':'http://img/u.jpg'}};</script>");

        /// <summary>
        /// live is spliced in after the User object: pass a ,'live':{...} fragment for a live room
        /// or an empty string for none. The trailing (function(){})() checks that reading stops at
        /// the end of the object.
        /// </summary>
        private static string KuaishouPage(string live)
        {
            return Json("<script>window.__APOLLO_STATE__={'clients':{'graphqlServerClient':{'User':{'id':'3xabc','name':'快手主播'," +
                "'avatar':'http://img/k.jpg','watchingCount':'1万'}" + live + "}}};(function(){})()</script>");
        }

        /// <summary>
        /// room_id and online are numbers, which checks that numeric tokens come out as strings.
        /// </summary>
        private static readonly string BilibiliPage = Json("<script>window.__NEPTUNE_IS_MY_WAIFU__={'roomInitRes':{'data':{'room_id':21452505," +
            "'playurl_info':{'playurl':{'stream':[{'format':[{'codec':[{'base_url':'/live/1.flv?','url_info':[{'host':'https://cn.bilivideo.com'," +
            "'extra':'expires=1'}]}]}]}]}}}},'roomInfoRes':{'data':{'room_info':{'title':'B站直播','cover':'http://img/b.jpg','online':321," +
            "'live_status':1},'anchor_info':{'base_info':{'uname':'B主播','face':'http://img/bf.jpg'}}}}}</script>");

        /// <summary>
        /// Only the high resolution with a ks CDN is present, so the fallback chain has to reach
        /// it.
        /// </summary>
        private static readonly string EaseCcPage = Json("<script id='__NEXT_DATA__' type='application/json'>{'props':{'pageProps':{'roomInfoInitData':" +
            "{'live':{'cuteid':361433,'nickname':'CC主播','purl':'http://img/cc.jpg','cover':'http://img/ccc.jpg','title':'CC直播','visitor':99," +
            "'quickplay':{'resolution':{'high':{'vbr':2000,'cdn':{'ks':'http://ks.cc/1.flv'}}}}}}}}}</script>");

        private static string Parse(string type, string html)
        {
            DataItem item = new LiveDownloadNet().QueryParse(new ksHtmlParseVi(type, html));
            // Null fields join as empty text, so a room that is not live ends with nothing after
            // the last bar.
            return string.Join("|", item.platform, item.id, item.name, item.avater, item.img, item.title, item.onlineusers, item.livestatus, item.livelink);
        }

        [Fact]
        public void QueryParseReadsDouyinHuyaAndHuajiaoPages()
        {
            Assert.Equal("douyin|7788|小蓝|http://img/a.jpg|http://img/c.jpg|晚间直播|1.2万|1|http://pull/7788.flv", Parse("douyin", DouyinPage(2)));
            // Status 4 is not live, so livestatus is 2 and there is no link.
            Assert.Equal("douyin|7788|小蓝|http://img/a.jpg|http://img/c.jpg|晚间直播|1.2万|2|", Parse("douyin", DouyinPage(4)));
            Assert.Equal("huya|520|虎牙主播|http://img/h.jpg|http://img/s.jpg|王者|888|1|http://al.flv.huya.com/src/abc.flv?wsSecret=1", Parse("huya", HuyaPage));
            Assert.Equal("huajiao|1001|花椒主播|http://img/u.jpg|http://img/f.jpg|花椒|66|1|http://pl.huajiao/1.m3u8", Parse("huajiao", HuajiaoPage));
        }

        [Fact]
        public void QueryParseReadsKuaishouBilibiliAndEaseCcPages()
        {
            string live = Json(",'live':{'liveStream':{'json':{'caption':'快手直播','coverUrl':'http://img/kc.jpg','playUrls':[{'url':'http://ks/1.flv'}]}}}");
            Assert.Equal("kuaishou|3xabc|快手主播|http://img/k.jpg|http://img/kc.jpg|快手直播|1万|1|http://ks/1.flv", Parse("ks2", KuaishouPage(live)));
            // Without live data the Kuaishou room has no cover, title or link and counts as not
            // live.
            Assert.Equal("kuaishou|3xabc|快手主播|http://img/k.jpg|||1万|2|", Parse("ks2", KuaishouPage("")));
            Assert.Equal("bilibili|21452505|B主播|http://img/bf.jpg|http://img/b.jpg|B站直播|321|1|https://cn.bilivideo.com/live/1.flv?expires=1", Parse("bilbil", BilibiliPage));
            Assert.Equal("cc|cc361433|CC主播|http://img/cc.jpg|http://img/ccc.jpg|CC直播|99|1|http://ks.cc/1.flv", Parse("cc", EaseCcPage));
        }

        [Theory]
        [InlineData("douyin")]
        [InlineData("huya")]
        [InlineData("huajiao")]
        [InlineData("ks2")]
        [InlineData("bilbil")]
        [InlineData("cc")]
        public void PageWithoutTheRoomGivesNull(string type)
        {
            // Each parser must turn a page without its data into null instead of throwing.
            Assert.Null(new LiveDownloadNet().QueryParse(new ksHtmlParseVi(type, "<html><body>直播间不存在</body></html>")));
        }

        [Theory]
        [InlineData("", "地址不能为空")]
        [InlineData("https://www.example.com/live/1", "地址不支持")]
        public void StartCheckRefusesEmptyAndUnknownLinks(string link, string message)
        {
            DataItemAddWindowModel model = new DataItemAddWindowModel() { Link = link };
            // The model is created first, and then the static command runs with no argument.
            DataItemAddWindowModel.StartCheckCommand.Execute(null);
            Assert.Equal(message, model.Message);
            // After a refusal the form must be left enabled so the link can be corrected.
            Assert.True(model.ControlsEnabled);
        }

        /// <summary>What a hidden browser window hands its handler once the page has loaded.</summary>
        private static void RaisePageLoaded(DataItemAddWindowModel model, string handler, string html)
        {
            // The handlers are private instance methods taking a sender and event args. The page
            // arrives as a successful load carrying the given HTML.
            typeof(DataItemAddWindowModel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(model, new object[] { null, new LiveDownloadNetEventArgs("html", true, html) });
        }

        [Fact]
        public void KuaishouPageWithoutTheRoomFreesTheForm()
        {
            // The form starts mid-check and locked. A page without the room must end the check and
            // unlock the form.
            DataItemAddWindowModel model = new DataItemAddWindowModel() { CheckStatus = true, ControlsEnabled = false };
            RaisePageLoaded(model, "Kuaishou_CommandKuaishouWindow", "<html><body>直播间不存在</body></html>");
            Assert.Equal("出错了，请稍侯再试", model.Message);
            Assert.False(model.CheckStatus);
            Assert.True(model.ControlsEnabled);
        }

        [Fact]
        public void BilibiliAndEaseCcRoomsAreSaved()
        {
            DataItemAddWindowModel model = new DataItemAddWindowModel();
            model.AddDataItemWindowDataChange += (sender, dt) => { };
            foreach (var page in new[] { Tuple.Create("Bilibili_CommandBilibiliWindow", BilibiliPage, "21452505"), Tuple.Create("CC_CommandEaseCcWindow", EaseCcPage, "cc361433") })
            {
                // The file is named after the room id, with the cc prefix for the CC page.
                // Deleting it first means the existence check proves this run saved it.
                string file = Path.Combine(Setting.getConfig("data") + "\\config\\", page.Item3 + ".json");
                File.Delete(file);
                RaisePageLoaded(model, page.Item1, page.Item2);
                Assert.True(File.Exists(file), page.Item1);
            }
        }

        [Fact]
        public void SavedDouyinRoomIsNotAddedTwice()
        {
            DataItem room = new LiveDownloadNet().QueryParse(new ksHtmlParseVi("douyin", DouyinPage(2)));
            room.link = "https://live.douyin.com/7788";
            // The room is saved first, so the later check finds an existing file for id 7788.
            new Video(room).saveData();

            // The query string makes this link differ from the saved one, so the duplicate is
            // found by room id and not by an exact link match.
            DataItemAddWindowModel model = new DataItemAddWindowModel() { Link = "https://live.douyin.com/7788?enter_from=web" };
            bool added = false;
            model.AddDataItemWindowDataChange += (sender, dt) => added = true;
            DataItemAddWindowModel.StartCheckCommand.Execute(null);

            Assert.Equal("该ID已经存在，不用重复添加", model.Message);
            Assert.False(added);
        }

        [Fact]
        public void RoomWhosePageCannotBeHadComesBackWithoutId()
        {
            // Nothing is expected to listen on port 1, so the download fails, and ParseLiveRoom
            // must hide that and return a room without an id.
            Video video = new Video(new DataItem() { id = "1", link = "http://127.0.0.1:1/douyin/1" }) { liveNet = new LiveDownloadNet() };
            Assert.True(string.IsNullOrEmpty(video.ParseLiveRoom(true).id));
        }
    }
}
