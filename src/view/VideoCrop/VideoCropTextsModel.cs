/*
 * Keeps the three overlay text settings, one per CropModel kind, as bindable properties.
 */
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
        /// <summary>
        /// Creates one item for each CropModel value, casting the enum to int because the item
        /// stores its kind as an int. Assigning through the properties rather than the fields
        /// routes each value through SetProperty.
        /// </summary>
        public VideoCropTextsModel():base()
        {
            this.Online = new VideoCropTextItem((int)VideoCropTextItem.CropModel.ONLINE);
            this.TimeText = new VideoCropTextItem((int)VideoCropTextItem.CropModel.TIME);
            this.Custom = new VideoCropTextItem((int)VideoCropTextItem.CropModel.CUSTOM);
        }
        public VideoCropTextItem TimeText
        {
            get { return this._timeText; }
            set { SetProperty(ref this._timeText, value); }
        }
    }
 
}
