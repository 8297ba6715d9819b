/*
 * Describes the thumbnail overlay settings: whether it is shown, the image path, a location label,
 * a margin and a position value, each set through SetProperty.
 */
using LiveVideoDownload.model;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropThumbItem : ViewModelBase
    {
        /// <summary>
        /// Default image path, used until a caller sets Thumb.
        /// </summary>
        public string _thumb = "/res/default_avatar.png";
        public string _location = "左下";
        /// <summary>
        /// Defaults to 10; the setter accepts any int, including negatives.
        /// </summary>
        public int _margin = 10;
        /// <summary>
        /// Off by default, like the audio and speed items.
        /// </summary>
        public bool _status = false;
        /// <summary>
        /// Starts at 0 and is stored as given, with no range check.
        /// </summary>
        public int _postions = 0;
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
        public string Thumb
        {
            get
            {
                return _thumb;
            }
            set
            {
                SetProperty(ref _thumb, value);
            }
        }

        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                SetProperty(ref _location, value);
            }
        }


        public int Postions
        {
            get
            {
                return _postions;
            }
            set
            {
                SetProperty(ref _postions, value);
            }
        }


        public int Margin
        {
            get
            {
                return _margin;
            }
            set
            {
                SetProperty(ref _margin, value);
            }
        }
    }
}
