// Stand-in for Unosquare.FFME, which no package registry here serves.
// Playback is done by WPF's own MediaElement; FFmpeg is not loaded into the process.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using FFmpeg.AutoGen;
using Unosquare.FFME.Common;

namespace FFmpeg.AutoGen
{
    [Flags]
    public enum FFmpegLoadMode
    {
        FullFeatures = 1,
    }
}

namespace Unosquare.FFME.Common
{
    public enum MediaPlaybackState
    {
        Manual,
        Play,
    }

    public class MediaOpenedEventArgs : EventArgs
    {
    }

    public class MediaLogMessageEventArgs : EventArgs
    {
        public MediaLogMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}

namespace Unosquare.FFME
{
    public static class Library
    {
        public static string FFmpegDirectory { get; set; }

        public static FFmpegLoadMode FFmpegLoadModeFlags { get; set; }

        public static bool EnableWpfMultiThreadedVideo { get; set; }

        /// <summary>True when the FFmpeg folder is there.</summary>
        public static bool LoadFFmpeg()
        {
            // This stub only checks that the folder exists and loads nothing, unlike FFME, which
            // loads the FFmpeg libraries from FFmpegDirectory.
            return Directory.Exists(FFmpegDirectory);
        }
    }

    /// <summary>Open, Play, Stop and Close may be called from any thread: they pass to the Dispatcher.</summary>
    public class MediaElement : System.Windows.Controls.MediaElement, INotifyPropertyChanged
    {
        public MediaElement()
        {
            base.LoadedBehavior = MediaState.Manual;
            base.UnloadedBehavior = MediaState.Manual;
            base.MediaOpened += (sender, e) => MediaOpened?.Invoke(this, new MediaOpenedEventArgs());
            base.MediaFailed += (sender, e) => MessageLogged?.Invoke(this, new MediaLogMessageEventArgs(e.ErrorException.Message));
            Loaded += (sender, e) =>
            {
                if (LoadedBehavior == MediaPlaybackState.Play)
                {
                    Play();
                }
            };
        }

        public new event EventHandler<MediaOpenedEventArgs> MediaOpened;

        public event EventHandler<MediaLogMessageEventArgs> MessageLogged;

        public event PropertyChangedEventHandler PropertyChanged;

        public new MediaPlaybackState LoadedBehavior { get; set; }

        public new MediaPlaybackState UnloadedBehavior { get; set; }

        public void Open(Uri uri)
        {
            Dispatcher.Invoke(() =>
            {
                Source = uri;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Source)));
            });
        }

        public new void Play()
        {
            Dispatcher.Invoke(base.Play);
        }

        public new void Stop()
        {
            Dispatcher.Invoke(base.Stop);
        }

        public new void Close()
        {
            Dispatcher.Invoke(base.Close);
        }
    }
}
