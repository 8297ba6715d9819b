/*
 * View model for the crop window that loads, edits, saves and deletes a per-item crop
 * configuration kept as JSON in data/config/<id>.crop.config.json, and asks the window to render a
 * preview. The constructor either deserialises that file and exposes its texts, audio, speed and
 * thumb parts through the bindable properties, or builds a new config around the default parts, so
 * the properties and CropConfig share the same objects and edits land in the config that gets
 * saved. The commands are static, so each new instance replaces those set by the previous one.
 */
using Newtonsoft.Json;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using LiveVideoDownload.model;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropWindowModel : ViewModelBase
    {
        /// <summary>
        /// Signature of the event the window handles to run a crop preview.
        /// </summary>
        public delegate void CommandFormVideoCropWindowReviewHandler(object sender, VideoCropEventArgs dt);

        
        private model.DataItem Data;

        private VideoCropConfigModel _videoCropConfigModel;

        private VideoCropTextsModel _TextsModel = new VideoCropTextsModel();

        private VideoCropAudioItem _AudioModel = new VideoCropAudioItem();

        private VideoCropVideoSpeedItem _SpeedModel = new VideoCropVideoSpeedItem();

        private VideoCropThumbItem _ThumbModel = new VideoCropThumbItem();

        private string _message = "主播未开播或者录制的视频不存在，不能预览";

        private int _ReviewProcess = 0;

        
        /// <summary>
        /// This and the other three commands are static, so every instance shares them; the
        /// constructor replaces these initial values.
        /// </summary>
        public static ICommand ReviewCommand { get; set; } = new AnotherCommandImplementation();


        
        public static ICommand SaveConfigCommand { get; set; } = new AnotherCommandImplementation();


        
        public static ICommand DelConfigCommand { get; set; } = new AnotherCommandImplementation();


        
        public static ICommand SelectThumbCommand { get; set; } = new AnotherCommandImplementation();


        
        public VideoCropConfigModel CropConfig
        {
            get
            {
                return _videoCropConfigModel;
            }
            set
            {
                SetProperty(ref _videoCropConfigModel, value, "CropConfig");
            }
        }

        
        public VideoCropTextsModel TextsModel
        {
            get
            {
                return _TextsModel;
            }
            set
            {
                SetProperty(ref _TextsModel, value, "TextsModel");
            }
        }

        
        public VideoCropAudioItem AudioModel
        {
            get
            {
                return _AudioModel;
            }
            set
            {
                SetProperty(ref _AudioModel, value, "AudioModel");
            }
        }

        
        public VideoCropVideoSpeedItem SpeedModel
        {
            get
            {
                return _SpeedModel;
            }
            set
            {
                SetProperty(ref _SpeedModel, value, "SpeedModel");
            }
        }

        
        public VideoCropThumbItem ThumbModel
        {
            get
            {
                return _ThumbModel;
            }
            set
            {
                SetProperty(ref _ThumbModel, value, "ThumbModel");
            }
        }

        
        /// <summary>
        /// Bound status text that the window also sets while preparing and closing the preview.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                SetProperty(ref _message, value, "Message");
            }
        }

        
        public int ReviewProcess
        {
            get
            {
                return _ReviewProcess;
            }
            set
            {
                SetProperty(ref _ReviewProcess, value, "ReviewProcess");
            }
        }

        
        public event CommandFormVideoCropWindowReviewHandler CommandFormVideoCropReviewWindow;

        
        public VideoCropWindowModel(ref model.DataItem data)
        {
            Data = data;
            // The config file is keyed by the item's id, not its name.
            string configFile = Path.Combine(model.Setting.getConfig("data"), "config\\" + data.id + ".crop.config.json");
            if (File.Exists(configFile))
            {
                // A deserialised config replaces the default part objects created by the field
                // initialisers.
                CropConfig = JsonConvert.DeserializeObject<VideoCropConfigModel>(File.ReadAllText(configFile));
                TextsModel = CropConfig.texts;
                AudioModel = CropConfig.audio;
                SpeedModel = CropConfig.speed;
                ThumbModel = CropConfig.thumb;
            }
            else
            {
                // Without a saved file the new config holds references to the existing part
                // objects.
                CropConfig = new VideoCropConfigModel() { texts = TextsModel, audio = AudioModel, speed = SpeedModel, thumb = ThumbModel };
            }
            // Assigning the commands here binds them to this instance's handlers and Data.
            ReviewCommand = new AnotherCommandImplementation(RunReviewSwatch);
            SaveConfigCommand = new AnotherCommandImplementation(RunSaveConfig);
            DelConfigCommand = new AnotherCommandImplementation(RunDelConfig);
            SelectThumbCommand = new AnotherCommandImplementation(RunSelectThumbFile);
        }

        
        private void RunDelConfig(object obj)
        {
            // Removes only the saved file; CropConfig and the bound values in memory stay as they
            // are.
            string path = Path.Combine(Path.Combine(model.Setting.getConfig("data"), "config"), Data.id + ".crop.config.json");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        
        private void RunSelectThumbFile(object obj)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "图像文件|*.jpg;*.png;*.jpeg;*.bmp;*.gif|所有文件|*.*"
            };
            // A cancelled or closed dialog yields false or null, which leaves Thumb unchanged.
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                ThumbModel.Thumb = openFileDialog.FileName;
            }
        }

        private void RunSaveConfig(object obj)
        {
            string configFolder = Path.Combine(model.Setting.getConfig("data"), "config");
            if (!Directory.Exists(configFolder))
            {
                Directory.CreateDirectory(configFolder);
            }
            string configFile = Path.Combine(configFolder, Data.id + ".crop.config.json");
            // The file is overwritten on each save, and whether it exists afterwards decides which
            // message box is shown.
            File.WriteAllText(configFile, JsonConvert.SerializeObject(CropConfig));
            if (File.Exists(configFile))
            {
                MessageBox.Show("保存成功", "成功", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBox.Show("保存失败,请确认目录有可写权限\n目录：" + configFolder, "出错", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void RunReviewSwatch(object obj)
        {
            Message = "正在生成预览";
            // Texts, audio and speed are copied back from the bound properties before the request;
            // thumb is not reassigned here.
            CropConfig.texts = TextsModel;
            CropConfig.audio = AudioModel;
            CropConfig.speed = SpeedModel;
            // Raises the event on a thread-pool task with the review command and CropConfig, so
            // the handler runs off the UI thread; the event is invoked without a null check, so a
            // handler must be attached before this runs.
            new Task(delegate
            {
                this.CommandFormVideoCropReviewWindow(null, new VideoCropEventArgs("review", CropConfig, null));
            }).Start();
        }
    }
}
