/*
 * Describes one overlay text setting: its kind, visibility, content, position, color and font
 * size, with defaults set on the fields.
 */
using LiveVideoDownload.model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropTextItem : ViewModelBase
    {
        /// <summary>
        /// Backed by ushort, so values are cast to int before being passed to the constructor or
        /// Model.
        /// </summary>
        public enum CropModel:ushort
        {
            ONLINE=1, //在线人数
            TIME=2, //开播时间
            CUSTOM=3 //用户自定义
        }

        /// <summary>
        /// Holds a CropModel value as a plain int; nothing here checks that it lies in the range 1
        /// to 3.
        /// </summary>
        public int _mode;
        public bool _status;
        public String _text  = "小蓝直播录制器--新一代直播录制、播放新体验，自媒体人工具箱不能少的软件";
        public String _location = "右上";

        public String _color = "white";

        public int _Fontsize = 20;
        /// <summary>
        /// Assigns through Model rather than the field, so the value goes through SetProperty.
        /// </summary>
        public VideoCropTextItem(int model):base()
        {
            this.Model = model;
        }

        public int Model
        {
            get { return this._mode; }
            set { SetProperty(ref this._mode, value); }
        }
        public bool Status
        {
            get { return this._status; }
            set { SetProperty(ref this._status, value); }
        }

        public String Text
        {
            get { return this._text; }
            set { SetProperty(ref this._text, value); }
        }
        public String Location
        {
            get { return this._location; }
            set { SetProperty(ref this._location, value); }
        }

        public String Color
        {
            get { return this._color; }
            set { SetProperty(ref this._color, value); }
        }

        public int Fontsize
        {
            get { return this._Fontsize; }
            set { SetProperty(ref this._Fontsize, value); }
        }
    }
}
