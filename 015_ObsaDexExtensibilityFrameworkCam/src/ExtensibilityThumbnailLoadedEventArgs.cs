using System;
using System.Windows.Media;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// Carries a rendered theme preview; a null Thumbnail means none could be made.
    /// </summary>
    public class ExtensibilityThumbnailLoadedEventArgs : EventArgs
    {
        public ExtensibilityThumbnailLoadedEventArgs(ImageSource thumbnail)
        {
            Thumbnail = thumbnail;
        }

        public ImageSource Thumbnail { get; }
    }
}
