/*
 * Holds the playback speed setting: an enable flag and a speed factor starting at 1.
 */
using LiveVideoDownload.model;
using System;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropVideoSpeedItem:ViewModelBase
    {
        public bool _status = false;
        public double _speed = 1;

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

        public double Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // Rounded to two decimals before storing, so 1.256 becomes 1.26.
                SetProperty(ref _speed, Math.Round(value, 2));
            }
        }
    }
}
