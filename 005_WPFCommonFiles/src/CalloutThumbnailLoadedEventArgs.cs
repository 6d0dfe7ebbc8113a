using System;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles
{
    /// <summary>
    /// Raised for every callout thumbnail made; listeners keep the ones whose file and request
    /// source match their own request.
    /// </summary>
    public class CalloutThumbnailLoadedEventArgs : EventArgs
    {
        public CalloutThumbnailLoadedEventArgs(string file, string requestSource, BitmapSource thumbnail)
        {
            File = file;
            RequestSource = requestSource;
            Thumbnail = thumbnail;
        }

        public string File { get; }
        public string RequestSource { get; }
        public BitmapSource Thumbnail { get; }
    }
}
