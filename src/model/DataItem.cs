/*
 * Defines the bindable record for one live room and the view model that checks a pasted room
 * address and turns it into such a record. DataItem keeps every value in a private field and
 * passes each setter's field, value and public property name to SetProperty from ViewModelBase,
 * while its parameterized constructor assigns the fields directly. DataItemAddWindowModel reads
 * Link, normalizes it and picks a path by URL prefix. One group of sites is parsed inline through
 * Video.ParseLiveRoom; the Kuaishou, Bilibili and CC paths instead open a hidden modal window
 * whose callback hands page HTML to liveNet.QueryParse. Every successful path reports the finished
 * DataItem through AddDataItemWindowDataChange, and CheckStatus and ControlsEnabled act as a busy
 * flag pair around the check.
 */
using LiveVideoDownload.model.video;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using LiveVideoDownload.model.inc;
using LiveVideoDownload.view;
using System.Timers;
using System.Windows.Input;

namespace LiveVideoDownload.model
{
    /// <summary>
    /// Holds one monitored live room: its identity and page data, recording and playback state,
    /// per-room timers and process handle, crop settings and a cookie. The parameterless
    /// constructor leaves status at 1, livestatus at 2, size at "0" and AdvCropVideoInfoFileName
    /// and Cookie empty; every other field keeps its type default.
    /// </summary>
    public class DataItem : ViewModelBase
    {
        public DataItem(){}

        /// <summary>
        /// Assigns backing fields directly, so SetProperty is not called for these values during
        /// construction; livestatus is set to 2 here as well as by its field initializer, and no
        /// argument exists for it.
        /// </summary>
        public DataItem(string id, string name, string img, string link, DateTime created, int status)
        {
            this._id = id;
            this._name = name;
            this._img = img;
            this._link = link;
            this._created = created;
            this._status = status;
            this._live_status = 2;
        }

        private string _id;
        public string id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value, "id");
            }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name,value, "name");
            }
        }

        private string _img;
        public string img
        {
            get { return _img; }
            set
            {
                SetProperty(ref _img, value, "img");
            }
        }

        private string _link;
        public string link
        {
            get { return _link; }
            set
            {
                SetProperty(ref _link,value, "link");
            }
        }

        private string _livelink;
        public string livelink
        {
            get { return _livelink; }
            set
            {
                SetProperty(ref _livelink, value, "livelink");
            }
        }

        private string _avater;
        public string avater
        {
            get { return _avater; }
            set
            {
                SetProperty(ref _avater, value, "avater");
            }
        }


        private DateTime _created;
        public DateTime created
        {
            get { return _created; }
            set
            {
                SetProperty(ref _created, value, "created");
            }
        }

        private DateTime _live_record_time;
        /// <summary>
        /// The name passed to SetProperty is the public property name, not the field name
        /// (liverecordtime, not _live_record_time), so it must be kept in step if the property is
        /// renamed.
        /// </summary>
        public DateTime liverecordtime
        {
            get { return _live_record_time; }
            set
            {
                SetProperty(ref _live_record_time, value, "liverecordtime");
            }
        }

        /// <summary>
        /// Starts at 1 under the parameterless constructor; the add flows below set 0 for the
        /// placeholder being checked inline and 2 for items built from a page parsed in a hidden
        /// window.
        /// </summary>
        private int _status = 1;
        public int status
        {
            get { return _status; }
            set
            {
                SetProperty(ref _status, value, "status");
            }
        }

        private int _live_record_status;
        public int liverecordstatus
        {
            get { return _live_record_status; }
            set
            {
                SetProperty(ref _live_record_status, value, "liverecordstatus");
            }
        }

        private string _message;
        public string message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value, "message");
            }
        }
        private string _runtime;
        public string runtime
        {
            get { return _runtime; }
            set
            {
                SetProperty(ref _runtime, value, "runtime");
            }
        }

        private int _pid;
        public int pid
        {
            get { return _pid; }
            set
            {
                SetProperty(ref _pid, value, "pid");
            }
        }

        /// <summary>
        /// Stores a System.Diagnostics.Process reference next to pid; the setter only hands the
        /// reference to SetProperty and does not start, query or end the process.
        /// </summary>
        private Process _process;

        public Process process
        {
            get { return _process; }
            set
            {
                SetProperty(ref _process, value, "process");
            }
        }

        private int _fid;
        public int fid
        {
            get { return _fid; }
            set
            {
                SetProperty(ref _fid, value, "fid");
            }
        }

        /// <summary>
        /// Defaults to 2 both here and in the parameterized constructor; the Kuaishou, Bilibili and
        /// CC callbacks overwrite it with the parsed room's livestatus.
        /// </summary>
        private int _live_status = 2;
        public int livestatus
        {
            get { return _live_status; }
            set
            {
                SetProperty(ref _live_status, value, "livestatus");
            }
        }

        private int _live_play_status;
        public int liveplaystatus
        {
            get { return _live_play_status; }
            set
            {
                SetProperty(ref _live_play_status, value, "liveplaystatus");
            }
        }

        private string _onlineusers ;
        public string onlineusers
        {
            get { return _onlineusers; }
            set
            {
                SetProperty(ref _onlineusers, value, "onlineusers");
            }
        }


        private string _title;
        public string title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value, "title");
            }
        }


        private string _platform;
        public string platform{
            get { return _platform; }
            set
            {
                SetProperty(ref _platform, value, "platform");
            }
        }

        private string _platform_icon;
        public string platform_icon
        {
            get { return _platform_icon; }
            set
            {
                SetProperty(ref _platform_icon, value, "platform_icon");
            }
        }

        private DouyingInfoModel _dyModel;
        /// <summary>
        /// The backing field is _dyModel while the name given to SetProperty is douyingInfo, the
        /// public property name.
        /// </summary>
        public DouyingInfoModel douyingInfo
        {
            get { return _dyModel; }
            set
            {
                SetProperty(ref _dyModel, value, "douyingInfo");
            }
        }

        /// <summary>
        /// timer, WatchTimer and CropFileTimer hold System.Timers.Timer instances per room; this
        /// class neither creates nor starts them, it only stores them.
        /// </summary>
        private Timer _timer;
        public Timer timer
        {
            get { return _timer; }
            set
            {
                SetProperty(ref _timer, value, "timer");
            }
        }
        private Timer _WatchTimer;
        public Timer WatchTimer
        {
            get { return _WatchTimer; }
            set
            {
                SetProperty(ref _WatchTimer, value, "WatchTimer");
            }
        }
        private Timer _CropFileTimer;
        public Timer CropFileTimer
        {
            get { return _CropFileTimer; }
            set
            {
                SetProperty(ref _CropFileTimer, value, "CropFileTimer");
            }
        }

        private int _videos;
        public int videos
        {
            get { return _videos; }
            set
            {
                SetProperty(ref _videos, value, "videos");
            }
        }

        private bool _allowAutoSave;

        public bool allowAutoSave
        {
            get { return _allowAutoSave; }
            set
            {
                SetProperty(ref _allowAutoSave, value, "allowAutoSave");
            }
        }

        private int _isStopVideoSave;

        public int isStopVideoSave
        {
            get { return _isStopVideoSave; }
            set
            {
                SetProperty(ref _isStopVideoSave, value, "isStopVideoSave");
            }
        }

        private int _isStopForUser;
        public int isStopForUser
        {
            get { return _isStopForUser; }
            set
            {
                SetProperty(ref _isStopForUser, value, "isStopForUser");
            }
        }

        private int _AutoWatchRetrys;

        public int AutoWatchRetrys
        {
            get { return _AutoWatchRetrys; }
            set
            {
                SetProperty(ref _AutoWatchRetrys, value, "AutoWatchRetrys");
            }
        }

        private bool _isAutoSave;
        
        public bool isAutoSave
        {
            get { return _isAutoSave; }
            set
            {
                SetProperty(ref _isAutoSave, value, "isAutoSave");
            }
        }

        private bool _isAutoWatch;

        public bool isAutoWatch
        {
            get { return _isAutoWatch; }
            set
            {
                SetProperty(ref _isAutoWatch, value, "isAutoWatch");
            }
        }

        /// <summary>
        /// Starts as the string "0" rather than null, so a new item has a size value before
        /// anything sets it.
        /// </summary>
        private string _size = "0";
        public string size
        {
            get { return _size; }
            set
            {
                SetProperty(ref _size, value, "size");
            }
        }

        private int _width;

        public int width
        {
            get { return _width; }
            set
            {
                SetProperty(ref _width, value, "width");
            }
        }

        private int _height;

        public int height
        {
            get { return _height; }
            set
            {
                SetProperty(ref _height, value, "height");
            }
        }

        private DataItemCrop _crop;

        public DataItemCrop crop
        {
            get { return _crop; }
            set
            {
                SetProperty(ref _crop, value, "crop");
            }
        }

        private bool _AdvCropVideo;

        public bool AdvCropVideo
        {
            get { return _AdvCropVideo; }
            set
            {
                SetProperty(ref _AdvCropVideo, value, "AdvCropVideo");
            }
        }

        private string _AdvCropVideoInfoFileName="";

        public string AdvCropVideoInfoFileName
        {
            get { return _AdvCropVideoInfoFileName; }
            set
            {
                SetProperty(ref _AdvCropVideoInfoFileName, value, "AdvCropVideoInfoFileName");
            }
        }

        private int _CurrFileRecordSecond;

        public int CurrFileRecordSecond
        {
            get { return _CurrFileRecordSecond; }
            set
            {
                SetProperty(ref _CurrFileRecordSecond, value, "CurrFileRecordSecond");
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so reading Cookie on an item where it was
        /// never assigned still yields a string.
        /// </summary>
        private string _cookie="";

        public string Cookie
        {
            get { return _cookie; }
            set
            {
                SetProperty(ref _cookie, value, "Cookie");
            }
        }
    }

    /// <summary>
    /// View model behind the add-room window: it owns a LiveDownloadNet instance, exposes Link,
    /// Message and the two busy flags for binding, and raises AddDataItemWindowDataChange with the
    /// new DataItem once a room is recognized.
    /// </summary>
    public class DataItemAddWindowModel :ViewModelBase
    {
        /// <summary>
        /// Logger named after the declaring type, found by reflection when the type initializes; it
        /// is static, so all instances share it.
        /// </summary>
        public static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so every instance shares one command: it starts as a parameterless
        /// AnotherCommandImplementation and each constructor replaces it, leaving it bound to
        /// StartCheckItem of the most recently created model.
        /// </summary>
        public static ICommand StartCheckCommand { get; set; } = new AnotherCommandImplementation();
        /// <summary>
        /// Public backing field for CheckStatus; writing it directly skips SetProperty.
        /// </summary>
        public bool _checkstatus = false;
        public delegate void DataChangeFormModelHandler(object sender, DataChangeFormEventArgs dt);
        /// <summary>
        /// Raised with the completed DataItem wrapped in DataChangeFormEventArgs; it is invoked
        /// without a null check, so a subscriber must be attached before a check can succeed.
        /// </summary>
        public event DataChangeFormModelHandler AddDataItemWindowDataChange;

        public DataItemAddWindowModel()
        {
            StartCheckCommand = new AnotherCommandImplementation(StartCheckItem);
            // liveNet is handed to Video on the inline path and is what QueryParse runs on in
            // every hidden-window callback, so it must exist before any check starts.
            this.liveNet = new model.live.dl.LiveDownloadNet();
            this.liveNet.CommandFormDataItemListPage += CommandFormDataItemAddPage;
        }

        public model.live.dl.LiveDownloadNet liveNet { get; set; }
        public bool CheckStatus
        {
            get { return _checkstatus; }
            set
            {
                SetProperty(ref _checkstatus, value, "CheckStatus");
            }
        }

        public bool _ControlsEnabled = true;
        public bool ControlsEnabled
        {
            get { return _ControlsEnabled; }
            set
            {
                SetProperty(ref _ControlsEnabled, value, "ControlsEnabled");
            }
        }

        string _Message;
        public string Message
        {
            get { return _Message; }
            set
            {
                SetProperty(ref _Message, value, "Message");
            }
        }

        string _Link;
        public string Link
        {
            get { return _Link; }
            set
            {
                SetProperty(ref _Link, value, "Link");
            }
        }

        /// <summary>
        /// Runs when the check command fires: it sets the busy state first, validates and
        /// normalizes Link, then dispatches by prefix. Every branch that finishes inside this
        /// method restores CheckStatus to false and ControlsEnabled to true; the hidden-window
        /// branches leave that to their callbacks.
        /// </summary>
        private void StartCheckItem(object obj)
        {
            this.CheckStatus = true;
            this.ControlsEnabled = false;
            // The test runs on the untrimmed Link, so a value with a leading space fails the http
            // prefix test and is rejected; both this case and a blank value end with the busy
            // flags restored and an error message.
            if (string.IsNullOrWhiteSpace(this.Link) || !this.Link.StartsWith("http")){
                this.ControlsEnabled = true;
                this.CheckStatus = false;
                this.Message = "地址不能为空";
                return;
            }

            string link = Link.Trim();
            link=link.IndexOf("?") !=-1?link.Substring(0, link.IndexOf("?")) :link;
            if (link.StartsWith("https://live.douyin.com/") || link.StartsWith("https://www.huya.com/") | link.StartsWith("https://www.huajiao.com/l/"))
            {
                string douyinId = "";
                // For douyin links the id is whatever follows the host prefix, e.g. 12345 from the
                // example above; for the other two sites in this branch it stays empty.
                if (link.StartsWith("https://live.douyin.com/"))
                {
                    douyinId = link.Substring("https://live.douyin.com/".Length);
                }
                // The duplicate check looks for <id>.json under the config folder of the
                // configured data directory, e.g. 12345.json; if that file exists, the add is
                // refused before the room is parsed.
                string dpath = Setting.getConfig("data") + "\\config\\";
                string data_file=douyinId + ".json";
                if (System.IO.File.Exists( System.IO.Path.Combine(dpath, data_file)))
                {
                    this.ControlsEnabled = true;
                    this.CheckStatus = false;
                    this.Message = "该ID已经存在，不用重复添加";
                    return;
                }

                // Placeholder with status 0 and a temporary display name; ParseLiveRoom(true)
                // returns the DataItem to use from here on, and an empty or null id on it counts
                // as failure.
                DataItem ditem = new DataItem()
                {
                    id= douyinId,
                    name=  "正在检测",
                    link=  link,
                    created= DateTime.Now,
                    status= 0,
                };
                Video video = new Video(ditem);
                video.liveNet = this.liveNet;
                ditem = video.ParseLiveRoom(true);
                if (ditem.id == "" || ditem.id == null)
                {
                    this.Message = "出错了，请稍侯再试";
                }
                else
                {
                    AddDataItemWindowDataChange.Invoke(this, new DataChangeFormEventArgs(ditem));
                }
                
                // The busy flags are restored here for both outcomes of the inline parse.
                this.CheckStatus = false;                             
                this.ControlsEnabled = true;
                return;

            }

            // The remaining platforms are read from a page rendered in a hidden window; each init
            // method returns only after that window closes, because ShowDialog is modal.
            if (link.StartsWith("https://live.kuaishou.com/u/"))
            {
                
                this.initKsWindow(link);
                return;
            }
            if (link.StartsWith("https://live.bilibili.com/"))
            {

                this.initBilibili(link);
                return;
            }

            if (link.StartsWith("https://cc.163.com/"))
            {
                this.initEaseCc(link);
                return;
            }
            // No known prefix matched, so the address is reported as unsupported and the controls
            // are released.
            this.Message = "地址不支持";
            this.CheckStatus = false;
            this.ControlsEnabled = true;
            return;
        }

        /// <summary>
        /// Creates the Kuaishou window fully hidden (off-screen at -10000, transparent, collapsed,
        /// absent from the taskbar), then blocks in ShowDialog until it closes; the result arrives
        /// through Kuaishou_CommandKuaishouWindow. Unlike the other two init methods, it creates
        /// the window on the calling thread without going through the dispatcher.
        /// </summary>
        private void initKsWindow(string url) //快手
        {
            KuaishouWindow ksWin = new KuaishouWindow(url);
            ksWin.CommandKuaishouWindow += Kuaishou_CommandKuaishouWindow;
            ksWin.ShowInTaskbar = false;
            ksWin.WindowStyle = System.Windows.WindowStyle.None;
            ksWin.Visibility = System.Windows.Visibility.Collapsed;

            ksWin.Left = -10000;
            ksWin.Top = -10000;
            ksWin.Opacity = 0;
            ksWin.ShowDialog();
        }

        private void Kuaishou_CommandKuaishouWindow(object sender, model.live.dl.LiveDownloadNetEventArgs dt)
        {
            // dt.obj must be a boxed bool; any other value makes this cast throw.
            bool success = (bool)dt.obj;
            if (success)
            {
                string htmlstr = dt.args.ToString();
                DataItem item = this.liveNet.QueryParse(new ksHtmlParseVi("ks2", htmlstr));
                if (item != null)
                {
                    DataItem ditem = new DataItem()
                    {
                        platform= item.platform,
                        platform_icon = item.platform_icon,
                        id = item.id,
                        name = item.name,
                        img = item.img,
                        avater = item.avater,
                        link= "https://live.kuaishou.com/u/" + item.id,
                        title= item.title,
                        onlineusers = item.onlineusers,
                        created = DateTime.Now,
                        livelink = item.livelink,
                        livestatus = item.livestatus,
                        status=2,

                    };
                    Video video = new Video(ditem);
                    // saveData runs before the event is raised, so subscribers receive the item
                    // only after Video.saveData has completed for it.
                    video.saveData();
                    this.AddDataItemWindowDataChange.Invoke(this, new DataChangeFormEventArgs(ditem));
                    // Success returns without touching CheckStatus or ControlsEnabled, so they
                    // keep the busy values StartCheckItem set.
                    return;

                }

            }
            this.Message = "出错了，请稍侯再试";
            this.CheckStatus = false;
            this.ControlsEnabled = true;

        }

        /// <summary>
        /// Same hidden-window pattern as the Kuaishou path, but window creation and ShowDialog run
        /// inside Dispatcher.Invoke on the application's dispatcher, which blocks the caller until
        /// the window closes.
        /// </summary>
        private void initBilibili(string url)//bilibili
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                BilibiliWindow biliWin = new BilibiliWindow(url);
                biliWin.CommandBilibiliWindow += Bilibili_CommandBilibiliWindow;
                biliWin.ShowInTaskbar = false;
                biliWin.WindowStyle = System.Windows.WindowStyle.None;
                biliWin.Visibility = System.Windows.Visibility.Collapsed;

                biliWin.Left = -10000;
                biliWin.Top = -10000;
                biliWin.Opacity = 0;
                biliWin.ShowDialog();
            });
            
        }

        private void Bilibili_CommandBilibiliWindow(object sender, model.live.dl.LiveDownloadNetEventArgs dt)
        {
            bool success = (bool)dt.obj;
            if (success)
            {
                string htmlstr = dt.args.ToString();
                DataItem item = this.liveNet.QueryParse(new ksHtmlParseVi("bilbil", htmlstr));
                if (item != null)
                {
                    DataItem ditem = new DataItem()
                    {
                        platform = item.platform,
                        platform_icon = item.platform_icon,
                        id = item.id,
                        name = item.name,
                        img = item.img,
                        avater = item.avater,
                        link = "https://live.bilibili.com/" + item.id,
                        title = item.title,
                        onlineusers = item.onlineusers,
                        created = DateTime.Now,
                        livelink = item.livelink,
                        livestatus = item.livestatus,
                        status = 2,

                    };
                    Video video = new Video(ditem);
                    video.saveData();
                    this.AddDataItemWindowDataChange.Invoke(this, new DataChangeFormEventArgs(ditem));
                    return;

                }

            }
            
            this.Message = "出错了，请稍侯再试";
            this.CheckStatus = false;
            this.ControlsEnabled = true;

        }

        /// <summary>
        /// Opens the hidden CC window through the dispatcher, as initBilibili does, and waits for
        /// CC_CommandEaseCcWindow to report.
        /// </summary>
        private void initEaseCc(string url)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                EaseCcWindow ccWin = new EaseCcWindow(url);
                ccWin.CommandEaseCcWindow += CC_CommandEaseCcWindow;
                ccWin.ShowInTaskbar = false;
                ccWin.WindowStyle = System.Windows.WindowStyle.None;
                ccWin.Visibility = System.Windows.Visibility.Collapsed;
                ccWin.Left = -10000;
                ccWin.Top = -10000;
                ccWin.Opacity = 0;
                ccWin.ShowDialog();
            });
            
        }

        /// <summary>
        /// Unlike the other callbacks, this one also requires a non-null id and wraps the whole
        /// flow in try/catch. A failed cast, parse or save therefore ends in the error message with
        /// the exception text appended, and the controls are released.
        /// </summary>
        private void CC_CommandEaseCcWindow(object sender, model.live.dl.LiveDownloadNetEventArgs dt)
        {
            try
            {
                bool success = (bool)dt.obj;
                if (success)
                {
                    string htmlstr = dt.args.ToString();
                    DataItem item = this.liveNet.QueryParse(new ksHtmlParseVi("cc", htmlstr));
                    if (item != null && (item.id != null))
                    {
                        DataItem ditem = new DataItem()
                        {
                            platform = item.platform,
                            platform_icon = item.platform_icon,
                            id = item.id,
                            name = item.name,
                            img = item.img,
                            avater = item.avater,
                            link = "https://cc.163.com/" + item.id.Replace("cc", "") + "/",
                            title = item.title,
                            onlineusers = item.onlineusers,
                            created = DateTime.Now,
                            livelink = item.livelink,
                            livestatus = item.livestatus,
                            status = 2,

                        };
                        Video video = new Video(ditem);
                        video.saveData();
                        this.AddDataItemWindowDataChange.Invoke(this, new DataChangeFormEventArgs(ditem));
                        return;

                    }

                }
                // Reached when the flag is false or the parse gave no usable item; the failure is
                // logged before the user-facing message is set.
                Log.Error("cc get faily!");
                this.Message = "出错了，请稍侯再试";
                this.CheckStatus = false;
                this.ControlsEnabled = true;
            }
            catch (Exception ex)
            {
                this.Message = "出错了，请稍侯再试："+ex.Message;
                this.CheckStatus = false;
                this.ControlsEnabled = true;
            }

        }

        private void CommandFormDataItemAddPage(object sender, model.live.dl.LiveDownloadNetEventArgs dt)
        {
        }
    }
}
