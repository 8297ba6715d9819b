/*
 * Hosts a LiveDownloadNet client and forwards each command it raises to this control's own
 * CommandFormLiveDownloadNetPage event. When the command is "multi-terminal" or "expred", it also
 * replaces the control's content with an error panel. The constructor only builds the view model
 * and the client, so init must run next: it subscribes to the client, starts its server connection
 * and creates the once-a-minute heartbeat timer that showMessage later disables. For both error
 * commands the stored token.json is deleted, and the panel is built on the dispatcher thread.
 */
using LiveVideoDownload.model.live.dl;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LiveVideoDownload.model.live
{
    /// <summary>
    /// NetUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class NetUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised once per client command, after this control has handled it, with this control as
        /// sender.
        /// </summary>
        public event CommandFormLiveDownloadNetPageHandler CommandFormLiveDownloadNetPage;
        public delegate void CommandFormLiveDownloadNetPageHandler(object sender, LiveDownloadNetEventArgs dt);

        public LiveDownloadNet live { get; set; }
        /// <summary>
        /// Heartbeat timer, null until init runs; showMessage disables it, so init must have run
        /// before an error command arrives.
        /// </summary>
        private Timer NetTimer;

        /// <summary>
        /// Bound as DataContext; on an error, Status becomes 0 and Message holds the error text.
        /// </summary>
        public NetUserControlModel netUserControlModel;
        public NetUserControl()
        {
            InitializeComponent();

            this.netUserControlModel = new NetUserControlModel();
            this.DataContext = netUserControlModel;

            this.live = new LiveDownloadNet();
        }

        public void init()
        {
            // Subscribing before initServerConnection means any command raised while the
            // connection starts already reaches the handler.
            this.live.CommandFormLiveDownloadNet += new LiveDownloadNet.CommandFormLiveDownloadNetHandler(liveCommandFormLiveDownloadNet);
            this.live.initServerConnection();

            this.initNetTimer();
        }

        private void liveCommandFormLiveDownloadNet(object sender, LiveDownloadNetEventArgs dt)
        {
            // Only these two commands change the control; any other command goes straight to
            // forwarding below.
            switch (dt.cmd)
            {
                case "multi-terminal":
                    this.showMessage(dt.cmd, "出错了", "你的终端已经在多个IP地址登录，请联系管理员进行解封");
                    // Removing token.json here means the stored login can no longer be read back
                    // from the data folder.
                    this.delToken();
                    break;
                case "expred":
                    this.showMessage(dt.cmd, "出错了", "你的账号已经过期");
                    this.delToken();
                    break;
                default:

                    break;
            }
            // Forwarding is guarded: with no subscriber the event field is null and Invoke throws,
            // and the empty catch also swallows any exception a subscriber throws.
            try
            {
                this.CommandFormLiveDownloadNetPage.Invoke(this, dt);
            }
            catch (Exception) { }
        }

        private void delToken()
        {
            // The path is the configured data folder plus local and token.json, the same file
            // UserCenterUserControl reads, writes and deletes.
            string filePath = Setting.getConfig("data") + "\\local\\";
            string getFileName = "token.json";

            string file = Path.Combine(filePath, getFileName);

            // A file that cannot be deleted is left in place, and no error surfaces.
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception) { }
        }

        private void showMessage(String MessageType, string title, string message)
        {
            // Stopping the timer first means no further heartbeats are sent once an error is
            // shown.
            NetTimer.Enabled = false;
            // WPF elements must be created and changed on the dispatcher thread; Invoke runs the
            // block there and waits until it finishes.
            System.Windows.Application.Current.Dispatcher.Invoke((System.Action)(() =>
            {

                netUserControlModel.Status = 0;
                netUserControlModel.Message = message;

                StackPanel stackPanel = new StackPanel();
                stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                stackPanel.VerticalAlignment = VerticalAlignment.Center;
                stackPanel.Height = 400;
                stackPanel.Margin = new System.Windows.Thickness(0, 30, 0, 0);
                TextBlock textBlock = new TextBlock();
                textBlock.Text = "出错:" + message;
                textBlock.FontSize = 22;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                stackPanel.Children.Add(textBlock);

                // Expired accounts get purchase instructions and two buttons; every other message
                // type gets a single contact line instead.
                if (MessageType == "expred")
                {
                    TextBlock textBlockInfo = new TextBlock();
                    textBlockInfo.Margin = new System.Windows.Thickness(0, 10, 0, 0);
                    textBlockInfo.Text = "抱歉，示例软件需要你的支持，才能更加努力的开发新的产品。卡密购买方法：\n    1、请点击【购买卡密】按钮，购买完成后，并复制卡密；\n    2、点击【会员中心】按钮，在弹出的页面中登录后，完成卡密充值。\n\n    或者你可以扫描屏幕上的二维码，联系我们的客服微信（时间 9:00-22:00）";
                    textBlockInfo.FontSize = 14;
                    textBlockInfo.TextWrapping = TextWrapping.Wrap;
                    textBlockInfo.HorizontalAlignment = HorizontalAlignment.Center;
                    stackPanel.Children.Add(textBlockInfo);

                    StackPanel stackPanelBtn = new StackPanel();
                    stackPanelBtn.Margin = new System.Windows.Thickness(0, 10, 0, 0);
                    stackPanelBtn.HorizontalAlignment = HorizontalAlignment.Center;
                    stackPanelBtn.VerticalAlignment = VerticalAlignment.Center;
                    stackPanelBtn.Orientation = Orientation.Horizontal;

                    Button btnBuyButton = new Button();
                    btnBuyButton.Content = "购买卡密";
                    btnBuyButton.Click += new RoutedEventHandler(BtnBuy_Click);
                    btnBuyButton.Width = 120;
                    btnBuyButton.Height = 40;
                    btnBuyButton.HorizontalAlignment = HorizontalAlignment.Center;
                    stackPanelBtn.Children.Add(btnBuyButton);

                    Button btnOpenUserCenterButton = new Button();
                    btnOpenUserCenterButton.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                    btnOpenUserCenterButton.Content = "会员中心";
                    btnOpenUserCenterButton.Click += new RoutedEventHandler(BtnOpenUserCenter_Click);
                    btnOpenUserCenterButton.Width = 120;
                    btnOpenUserCenterButton.Height = 40;
                    btnOpenUserCenterButton.HorizontalAlignment = HorizontalAlignment.Center;

                    stackPanelBtn.Children.Add(btnOpenUserCenterButton);
                    stackPanel.Children.Add(stackPanelBtn);
                }
                else
                {
                    TextBlock textBlock1 = new TextBlock();
                    textBlock1.Margin = new System.Windows.Thickness(0, 30, 0, 0);
                    textBlock1.Text = "扫描屏幕上的二维码，联系我们的客服微信（时间 9:00-22:00）";
                    textBlock1.FontSize = 14;
                    textBlock1.TextWrapping = TextWrapping.Wrap;
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                    stackPanel.Children.Add(textBlock1);
                }

                // The QR image from the application's resources is added in both branches.
                Image img = new Image();
                img.Margin = new System.Windows.Thickness(0, 20, 0, 0);
                img.Source = new BitmapImage(new Uri("pack://application:,,,/res/qr.png"));
                img.Height = 90;
                img.Width = 90;
                stackPanel.Children.Add(img);

                // Clearing first replaces the control's whole content with the new panel.
                this.NetUserControlMain.Children.Clear();
                this.NetUserControlMain.Children.Add(stackPanel);
            }));
        }

        /// <summary>
        /// Opens the account page in the default browser through the shell.
        /// </summary>
        private void BtnOpenUserCenter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://usercenter.example/live/client/login?session_id=");
        }

        private void BtnBuy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://shop.example/buy");
        }

        private void initNetTimer()
        {
            // 60000 ms gives one heartbeat a minute, and AutoReset repeats it; Elapsed runs on a
            // thread-pool thread, not the UI thread.
            this.NetTimer = new Timer(60000);
            this.NetTimer.AutoReset = true;
            this.NetTimer.Elapsed += new ElapsedEventHandler(this.initNetTimerUpdate);
            this.NetTimer.Enabled = true;
        }

        private void initNetTimerUpdate(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.live.heartbeat();
        }
    }

    /// <summary>
    /// View model for the error state; each setter hands its property name to SetProperty from
    /// ViewModelBase.
    /// </summary>
    public class NetUserControlModel : ViewModelBase
    {
        private int _Status;
        public int Status
        {
            get { return this._Status; }
            set { SetProperty<int>(ref _Status, value, "Status"); }
        }

        private string _Message;
        public string Message
        {
            get { return this._Message; }
            set { SetProperty<string>(ref _Message, value, "Message"); }
        }
    }
}
