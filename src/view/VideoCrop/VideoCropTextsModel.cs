using LiveVideoDownload.model;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropTextsModel : ViewModelBase
    {
        public VideoCropTextItem _custom;
        public VideoCropTextItem _online;
        public VideoCropTextItem _timeText;
        public VideoCropTextItem Custom
        {
            get { return this._custom; }
            set { SetProperty(ref this._custom, value); }
        }
        public VideoCropTextItem Online
        {
            get { return this._online; }
            set { SetProperty(ref this._online, value); }
        }
        public VideoCropTextsModel():base()
        {
            this.Online = new VideoCropTextItem(1);
            this.TimeText = new VideoCropTextItem(2);
            this.Custom = new VideoCropTextItem(3);
        }
        public VideoCropTextItem TimeText
        {
            get { return this._timeText; }
            set { SetProperty(ref this._timeText, value); }
        }
    }
 
}
