/*
 * Window that prepares a preview copy of an item's video, plays it on a loop in an FFME media
 * element, and replays it after the view model asks for a crop preview. The constructor loads
 * FFmpeg, wires the model's review event and calls initReview, which converts the live stream or a
 * recorded file into a fixed preview file on a background task, then calls initPlayer on the UI
 * thread. A review request crops that preview into a sibling target file and reopens the player on
 * it. Closing deletes both preview files in the background.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Unosquare.FFME;
using Unosquare.FFME.Common;
using MediaElement = Unosquare.FFME.MediaElement;

namespace LiveVideoDownload.view.VideoCrop
{
    public partial class VideoCropWindow : Window
    {
        
        private VideoCropWindowModel Model;

        
        private model.DataItem Data;

        private MediaElement mediaElement;

        
        private string cropFile { get; set; }

        
        private model.LiveSaveCrop liveSaveCrop { get; } = new model.LiveSaveCrop(true);

        
        public VideoCropWindow(ref model.DataItem data)
        {
            InitializeComponent();
            Model = new VideoCropWindowModel(ref data);
            Model.CommandFormVideoCropReviewWindow += CommandFormVideoCropReviewWindow;
            this.DataContext = Model;
            Data = data;
            // FFME reads these Library settings when LoadFFmpeg runs, so they are set first; the
            // FFmpeg folder comes from the ffmpeg config entry.
            Library.FFmpegDirectory = model.Setting.getConfig("ffmpeg");
            Library.FFmpegLoadModeFlags = FFmpeg.AutoGen.FFmpegLoadMode.FullFeatures;
            Library.EnableWpfMultiThreadedVideo = false;
            Library.LoadFFmpeg();
            Model.Message = "正在生成预览视频，请稍等";
            initReview();
        }

        
        private void initReview()
        {
            string existsMp = getExistsMp4();
            // Needs a live item (livestatus 1) or an existing non-empty recording; otherwise no
            // player is created and the loading message set in the constructor stays shown.
            if (Data.livestatus == 1 || existsMp != null)
            {
                // The folder is data/video/<sanitised name or id>/crop, built the same way in
                // getExistsMp4 and Window_Closed, so all three must stay in step.
                string cropFolder = Path.Combine(model.Setting.getConfig("data"), "video\\" + util.FileUtility.GetExtName(Data.name, Data.id) + "\\crop");
                if (!Directory.Exists(cropFolder))
                {
                    Directory.CreateDirectory(cropFolder);
                }
                cropFile = Path.Combine(cropFolder, "copy.review.original.mp4");

                model.LiveSaveClass live = new model.LiveSaveClass();
                // An existing preview file is reused and played at once; only a missing one
                // triggers a conversion.
                if (!File.Exists(cropFile))
                {
                    Task task = new Task(delegate
                    {
                        // A live item passes its DataItem, which takes priority over any recorded
                        // file found.
                        if (Data.livestatus == 1)
                        {
                            live.ConvertVideoReview(Data, cropFile);
                        }
                        else
                        {
                            live.ConvertVideoReview(existsMp, cropFile);
                        }
                    });
                    // The continuation runs once the conversion task ends, even if it threw, and
                    // goes through the dispatcher because the media element belongs to the UI
                    // thread.
                    task.ContinueWith(delegate
                    {
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            initPlayer(cropFile);
                        });
                    });
                    task.Start();
                }
                else
                {
                    initPlayer(cropFile);
                }
            }
        }

        
        private void initPlayer(string url)
        {
            Model.Message = "正在初始化播放器";
            // Each call creates a new MediaElement inside PleyerElement, and the field then refers
            // to the newest one.
            mediaElement = new MediaElement();
            PleyerElement.Children.Add(mediaElement);
            mediaElement.Open(new Uri(url));
            // Height is the window height minus 120, the same rule Window_ReSize applies.
            mediaElement.Height = this.Height - 120.0;
            mediaElement.MediaEnded += media_MediaEnded;
            mediaElement.MediaOpened += MediaElement_MediaOpened;
            mediaElement.Loaded += media_Loaded;
            mediaElement.PropertyChanged += MediaElement_PropertyChanged;
            mediaElement.LoadedBehavior = MediaPlaybackState.Play;
            mediaElement.UnloadedBehavior = MediaPlaybackState.Manual;
            mediaElement.SourceUpdated += MediaElement_SourceUpdated;
            mediaElement.MessageLogged += delegate (object sender, MediaLogMessageEventArgs args)
            {
            };
            mediaElement.Play();
        }

        private void MediaElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void MediaElement_MediaOpened(object sender, MediaOpenedEventArgs e)
        {
        }

        private void media_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MediaElement).Play();
            Model.Message = "";
        }

        /// <summary>
        /// Rewinds and restarts the media so the preview loops.
        /// </summary>
        private void media_MediaEnded(object sender, EventArgs e)
        {
            (sender as MediaElement).Position = TimeSpan.FromSeconds(0.0);
            (sender as MediaElement).Stop();
            (sender as MediaElement).Play();
        }

        
        /// <summary>
        /// Returns a non-empty file of any extension from the item's top-level video folder, not
        /// its subfolders; each match overwrites the previous one, so the last in GetFiles order
        /// wins, and null means the folder is missing or has none.
        /// </summary>
        private string getExistsMp4()
        {
            string videoFolder = Path.Combine(model.Setting.getConfig("data"), "video\\" + util.FileUtility.GetExtName(Data.name, Data.id));
            if (!Directory.Exists(videoFolder))
            {
                return null;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(videoFolder);
            string videoFile = "";
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                if (fileInfo.Length > 0)
                {
                    videoFile = fileInfo.FullName;
                }
            }
            if (videoFile != "")
            {
                return videoFile;
            }
            return null;
        }

        private void Window_ReSize(object sender, SizeChangedEventArgs e)
        {
            if (mediaElement != null)
            {
                mediaElement.Height = this.Height - 120.0;
            }
        }

        private void BtnReview_Click(object sender, RoutedEventArgs e)
        {
        }

        
        /// <summary>
        /// Handles the model's event, which is raised from a worker task, and does nothing until
        /// initReview has set cropFile.
        /// </summary>
        private void CommandFormVideoCropReviewWindow(object sender, VideoCropEventArgs dt)
        {
            if (cropFile != null && cropFile != "")
            {
                if (dt.cmd == "review" && dt.obj != null)
                {
                    // The crop output sits next to the preview with original replaced by target,
                    // giving copy.review.target.mp4.
                    string cropReviewFile = cropFile.Replace("original", "target");
                    mediaElement.Stop();
                    // The event's obj is cast to the current VideoCropConfigModel and handed to
                    // the shared LiveSaveCrop before cropping.
                    liveSaveCrop.Config = (VideoCropConfigModel)dt.obj;
                    if (liveSaveCrop.cropVideo(cropFile, cropReviewFile))
                    {
                        // Checks the output's length up to 100 times with no delay between checks,
                        // stopping as soon as it is non-empty.
                        for (int i = 0; i < 100; i++)
                        {
                            FileInfo fileInfo = new FileInfo(cropReviewFile);
                            if (fileInfo.Length > 0)
                            {
                                break;
                            }
                        }
                        // Reopening goes through the dispatcher because this handler runs off the
                        // UI thread.
                        this.Dispatcher.Invoke(delegate
                        {
                            mediaElement.Open(new Uri(cropReviewFile));
                            mediaElement.Play();
                            Model.Message = "";
                        });
                    }
                    else
                    {
                        Model.Message = "出错了";
                    }
                }
                else
                {
                    // Any other command, or a review with no config, just restarts playback of the
                    // current source.
                    mediaElement.Stop();
                    mediaElement.Play();
                }
            }
        }

        private void MediaElement_SourceUpdated(object sender, DataTransferEventArgs e)
        {
        }

        
        private void TestMessageToggle(object sender, RoutedEventArgs e)
        {
            _ = new model.LiveSaveCrop("D:\\Develop\\LiveVideoDownload\\bin\\x64\\Debug\\data\\video\\13242892\\crop\\2022-11-15-19-28-27.info.txt", 0, "13242892", 0);
            _ = new model.LiveSaveCrop("D:\\Develop\\LiveVideoDownload\\bin\\x64\\Debug\\data\\video\\13242892\\crop\\2022-11-15-19-28-27.info.txt", 1, "13242892", 0);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Model.Message = "正在关闭，请稍等";
            // The paths are rebuilt here so both files are targeted even when initReview never set
            // cropFile.
            string cropFolder = Path.Combine(model.Setting.getConfig("data"), "video\\" + util.FileUtility.GetExtName(Data.name, Data.id) + "\\crop");
            cropFile = Path.Combine(cropFolder, "copy.review.original.mp4");
            string cropReviewFile = cropFile.Replace("original", "target");
            if (mediaElement != null)
            {
                mediaElement.Close();
            }
            new Task(delegate
            {
                if (File.Exists(cropFile))
                {
                    // Each file gets up to 10 delete attempts 100 ms apart, about one second in
                    // all, and failures are swallowed, giving a file still held open time to be
                    // released.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            File.Delete(cropFile);
                            break;
                        }
                        catch (Exception)
                        {
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
                if (File.Exists(cropReviewFile))
                {
                    for (int j = 0; j < 10; j++)
                    {
                        try
                        {
                            File.Delete(cropReviewFile);
                            break;
                        }
                        catch (Exception)
                        {
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }).Start();
        }

    }
}
