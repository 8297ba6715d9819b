/*
 * Tracks the user's login and keeps it in the data folder's local token.json. init reads any
 * stored token, creates the 10-second poll timer without starting it, then applies server trial
 * data, which sets the expiry or, when its userId is 0, deletes the token. The login button gets a
 * session, opens the browser and starts the poll, which saves the confirmed user info and stops;
 * logout deletes the file. Changes are reported through CommandFormLiveDownloadNetUserCenterPage
 * as "logined" or "logout"; it is invoked without a null check, so a handler must be attached
 * before init.
 */
using LiveVideoDownload.model.live.dl;
using LiveVideoDownload.model.live.dl.vo;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace LiveVideoDownload.model.live
{
    /// <summary>
    /// UserCenterUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class UserCenterUserControl : System.Windows.Controls.UserControl
    {
        public event CommandFormLiveDownloadNetUserCenterPageHandler CommandFormLiveDownloadNetUserCenterPage;
        public delegate void CommandFormLiveDownloadNetUserCenterPageHandler(object sender, LiveDownloadNetEventArgs dt);
        public LiveDownloadNet live { get; set; }
        /// <summary>
        /// Created in init but started only by BtnLogin_Click once a session exists; the tick
        /// handler stops it on success.
        /// </summary>
        private Timer UserCenterTimer;
        /// <summary>
        /// Session id from loginSession that each poll tick checks.
        /// </summary>
        private String session { get; set; }

        private UserCenterUserControlModel model = new UserCenterUserControlModel();

        /// <summary>
        /// True when the current user info has a userId above 0.
        /// </summary>
        public bool LoginStatus { get; set; }
        public UserCenterUserControl()
        {
            InitializeComponent();
            this.DataContext = this.model;
            this.live = new LiveDownloadNet();
        }

        public void init()
        {
            // Reading the stored file first lets initUserTrialInfo update that object's expiry
            // instead of building a new one.
            this.initCheckExistsUserInfo();
            this.initUserCenterTimer();
            this.initUserTrialInfo();
        }
        private void initUserTrialInfo()
        {
            GetTrialVo trial = this.live.getTrial();
            if (trial != null)
            {
                if (this.model.UserInfo == null)
                {
                    // With no stored user, one is built from the trial level and the first 10
                    // characters of trial, which must be at least that long or Substring throws.
                    this.model.UserInfo = new GetTokenVo(trial.trialLevel, trial.trial.Substring(0, 10));
                } else
                {
                    this.model.UserInfo.expired = trial.trial.Substring(0, 10);
                }
                LoginStatus = this.model.UserInfo.userId > 0 ? true : false;
                this.CommandFormLiveDownloadNetUserCenterPage.Invoke(null, new LiveDownloadNetEventArgs("logined", LoginStatus, null));
            }

            // UserInfo is non-null here, set by the block above; a trial userId of 0 removes
            // token.json and marks the user logged out.
            if (trial != null)
            {
                int userId = trial.userId;
                if (userId == 0)
                {
                    string filePath = Setting.getConfig("data") + "\\local\\";
                    string getFileName = "token.json";

                    string file = Path.Combine(filePath, getFileName);
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    this.model.UserInfo.userId = 0;
                    LoginStatus = false;
                }
            }

        }
        private void initCheckExistsUserInfo()
        {
            string filePath = Setting.getConfig("data") + "\\local\\";
            string getFileName = "token.json";

            string file = Path.Combine(filePath, getFileName);
            // Without the file, the model stays empty and no event is raised.
            if (File.Exists(file))
            {
                this.model.isLogin = 1;
                this.model.UserInfo = JsonConvert.DeserializeObject<GetTokenVo>(File.ReadAllText(file));
                LoginStatus = this.model.UserInfo.userId > 0 ? true : false;
                this.CommandFormLiveDownloadNetUserCenterPage.Invoke(null, new LiveDownloadNetEventArgs("logined", LoginStatus, null));
            }
        }
        private void BtnLogin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Logining stays true until a poll tick runs; only initUserCenterTimerUpdate resets
            // it.
            this.model.Logining = true;

            this.session = this.live.loginSession();
            // Only a non-empty session starts polling; otherwise the browser opens the page
            // without one and the timer stays off.
            if (this.session != null && this.session != "")
            {
                System.Diagnostics.Process.Start("https://usercenter.example/live/client/login?session_id=" + this.session);
                UserCenterTimer.Enabled = true;
            }
            else
            {
                System.Diagnostics.Process.Start("https://usercenter.example/live/client/login?session_id=");
            }
        }

        private void initUserCenterTimer()
        {
            // 10000 ms gives a check every 10 seconds; AutoReset repeats it until a successful
            // tick disables the timer.
            this.UserCenterTimer = new Timer(10000);
            this.UserCenterTimer.AutoReset = true;
            this.UserCenterTimer.Elapsed += new ElapsedEventHandler(this.initUserCenterTimerUpdate);
        }

        public void SetTrial(string trial)
        {
            
        }

        private void initUserCenterTimerUpdate(object sender, System.Timers.ElapsedEventArgs e)
        {
            string filePath = Setting.getConfig("data") + "\\local\\";
            string getFileName = "token.json";

            // A null result means the session is not confirmed yet, so the timer keeps running for
            // the next tick.
            GetTokenVo result = this.live.CheckSession(this.session);
            if (result != null)
            {
                if(result.avater == null)
                {
                    // A missing avatar falls back to a pack-relative default image path.
                    result.avater = "/res/default_avatar.png";
                }
               
                // Polling stops as soon as a result arrives.
                UserCenterTimer.Enabled = false;
                this.model.isLogin = 1;
                this.model.UserInfo = result;
                LoginStatus = this.model.UserInfo.userId > 0 ? true : false;

                // WriteAllText needs the folder to exist, so it is created first.
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                // Saved as JSON so that initCheckExistsUserInfo can read the same user info at the
                // next init.
                File.WriteAllText(Path.Combine(filePath, getFileName), JsonConvert.SerializeObject(result));
                this.CommandFormLiveDownloadNetUserCenterPage.Invoke(null, new LiveDownloadNetEventArgs("logined", LoginStatus, null));
            }
            // Reset on every tick, with or without a result.
            this.model.Logining = false;
        }

        private void liveCommandFormLiveDownloadNet(object sender, LiveDownloadNetEventArgs dt)
        {
            this.CommandFormLiveDownloadNetUserCenterPage.Invoke(this, dt);
        }

        private void BtnLogout_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The server logout runs first; the model is cleared only when the token file existed,
            // and the event carries a LoginStatus this method leaves unchanged.
            this.live.logout();

            string filePath = Setting.getConfig("data") + "\\local\\";
            string getFileName = "token.json";

            string file = Path.Combine(filePath, getFileName);
            if (File.Exists(file))
            {
                this.model.isLogin = 0;
                this.model.UserInfo = null;
                File.Delete(file);
            }
            this.CommandFormLiveDownloadNetUserCenterPage.Invoke(null, new LiveDownloadNetEventArgs("logout", LoginStatus, null));

        }

        private void UserCenter_MainOpen(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://usercenter.example/live/client/login?session_id=");
        }
    }
    /// <summary>
    /// Bound as DataContext; this code sets isLogin to 1 on login and 0 on logout, and Logining
    /// marks a pending browser login.
    /// </summary>
    public class UserCenterUserControlModel : ViewModelBase
    {
        private GetTokenVo _UserInfo;
        public GetTokenVo UserInfo
        {
            get { return this._UserInfo; }
            set { SetProperty<GetTokenVo>(ref _UserInfo, value, "UserInfo"); }
        }

        private int _isLogin;
        public int isLogin
        {
            get { return this._isLogin; }
            set { SetProperty<int>(ref _isLogin, value, "isLogin"); }
        }

        private bool _Logining;
        public bool Logining
        {
            get { return this._Logining; }
            set { SetProperty<bool>(ref _Logining, value, "Logining"); }
        }
    }
}
