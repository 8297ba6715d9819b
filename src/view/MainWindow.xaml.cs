/*
 * Code-behind for the main window. It fills the room list from saved config files and from the add
 * model, and keeps the auto-start and login controls in step. It enables the main panel only after
 * an accepted network status. The constructor wires the add-model handler before LoadSavedItems,
 * which calls that same handler for each saved room, and subscribes to UserCenter and NetControl
 * before calling their init, so events raised from init reach the handlers.
 */
using LiveVideoDownload.model;
using LiveVideoDownload.model.live.dl;
using LiveVideoDownload.util;
using LiveVideoDownload.view.VideoCrop;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

namespace LiveVideoDownload.view
{
    public partial class MainWindow : Window
    {
        private readonly ApplicationUtil applicationUtil = new ApplicationUtil();

        public DataItemAddWindowModel AddModel { get; } = new DataItemAddWindowModel();

        public ObservableCollection<DataItem> Items { get; } = new ObservableCollection<DataItem>();

        public MainWindow()
        {
            InitializeComponent();
            // The window is its own DataContext, so XAML bindings reach AddModel and Items
            // directly.
            this.DataContext = this;
            this.AddModel.AddDataItemWindowDataChange += AddModel_AddDataItemWindowDataChange;
            this.LoadSavedItems();
            this.AutoStart.IsChecked = this.applicationUtil.GetMeAutoStart();

            this.UserCenter.CommandFormLiveDownloadNetUserCenterPage += UserCenter_CommandFormLiveDownloadNetUserCenterPage;
            this.UserCenter.init();
            this.NetControl.CommandFormLiveDownloadNetPage += NetControl_CommandFormLiveDownloadNetPage;
            this.NetControl.init();
        }

        private void UserCenter_CommandFormLiveDownloadNetUserCenterPage(object sender, LiveDownloadNetEventArgs dt)
        {
            // Dispatcher.Invoke lets this run when the event is raised off the UI thread; only cmd
            // logined with obj true shows logged in, and obj must be a bool when cmd is logined.
            this.Dispatcher.Invoke(() => this.LoginText.Text = dt.cmd == "logined" && (bool)dt.obj ? "已登录" : "未登录");
        }

        /// <summary>
        /// 只在最近一次授权被接受时启用其余界面，被拒绝或连不上服务端时停用
        /// </summary>
        private void NetControl_CommandFormLiveDownloadNetPage(object sender, LiveDownloadNetEventArgs dt)
        {
            // A null obj, a payload that is not a BaseVo, or any status other than 1 disables
            // MainPanel.
            this.Dispatcher.Invoke(() => this.MainPanel.IsEnabled = dt.obj is BaseVo vo && vo.status == 1);
        }

        private void AddModel_AddDataItemWindowDataChange(object sender, DataChangeFormEventArgs dt)
        {
            // The room's folder is data\video plus FileUtility.GetExtName of name and id; its size
            // text and video count are read before the item enters the list.
            string folder = Path.Combine(Setting.getConfig("data"), "video\\" + FileUtility.GetExtName(dt.item.name, dt.item.id));
            dt.item.size = FileUtility.getVideoFileSizeString(folder);
            dt.item.videos = FileUtility.getVideoFileCount(folder);
            // Only the collection change is marshalled to the UI thread; the add controls are
            // re-enabled on the calling thread after every item, saved ones included.
            this.Dispatcher.Invoke(() => this.Items.Add(dt.item));
            this.AddModel.ControlsEnabled = true;
        }

        /// <summary>
        /// 启动时把已保存的直播间（data\config\id.json，不含裁剪设置）放入列表
        /// </summary>
        private void LoadSavedItems()
        {
            string dpath = Setting.getConfig("data") + "\\config\\";
            // Without a config folder there are no saved rooms and the list starts empty.
            if (!Directory.Exists(dpath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(dpath, "*.json"))
            {
                // Crop settings share this folder and the .json extension, so they are skipped by
                // suffix; every other file is read as a DataItem.
                if (!file.EndsWith(".crop.config.json"))
                {
                    this.AddModel_AddDataItemWindowDataChange(this, new DataChangeFormEventArgs(JsonConvert.DeserializeObject<DataItem>(File.ReadAllText(file))));
                }
            }
        }

        private void BtnCrop_Click(object sender, RoutedEventArgs e)
        {
            if (this.RoomList.SelectedItem is DataItem item)
            {
                // Opens the crop window without blocking; nothing happens when no room is
                // selected.
                new VideoCropWindow(ref item).Show();
            }
        }

        private void AutoStart_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?, so an indeterminate state counts as off.
            this.applicationUtil.SetMeAutoStart(this.AutoStart.IsChecked == true);
        }

        private void BtnDesktopQuick_Click(object sender, RoutedEventArgs e)
        {
            this.applicationUtil.CreateDesktopQuick();
        }
    }
}
