/*
 * Holds the audio settings as a bindable model: an on/off flag, an integer tone and a volume, each
 * set through the base class's SetProperty.
 */
using LiveVideoDownload.model;
using System;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropAudioItem : ViewModelBase
    {
        public bool _status = false;

        public int _tone = 1;

        public double _volume = 1.0;

        public bool Status
        {
            get
            {
                return _status;
            }
            set
            {
                SetProperty(ref _status, value);
            }
        }
        
        public int Tone
        {
            get
            {
                return _tone;
            }
            set
            {
                SetProperty(ref _tone, value);
            }
        }

        public double Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // Rounded to one decimal before storing, so 0.76 becomes 0.8 and the getter never
                // returns more precision than that.
                SetProperty(ref _volume, Math.Round(value,1));
            }
        }
    }
}
