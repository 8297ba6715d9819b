/*
 * WPF Chromium browser control that creates its offscreen browser only after the control has
 * loaded, using the size given to its constructor, and skips that step in the designer.
 */
using CefSharp;
using CefSharp.Wpf;
using System.ComponentModel;
using System.Windows;

namespace LiveVideoDownload.util
{
    internal sealed class CollapsableChromiumWebBrowser : ChromiumWebBrowser
    {
        private static string requireUrl { get; set; }

        private Size _size { get; set; } = new Size(390.0, 840.0);


        public CollapsableChromiumWebBrowser(Size size)
        {
            _size = size;
            Loaded += BrowserLoaded;
        }

        private void BrowserLoaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                ApplyTemplate();
                CreateOffscreenBrowser(_size);
            }
        }
    }
}
