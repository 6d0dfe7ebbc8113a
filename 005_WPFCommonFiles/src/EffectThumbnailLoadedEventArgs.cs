using System;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles
{
    /// <summary>
    /// Raised for every effect thumbnail made; listeners keep the ones for the effect file they
    /// asked for.
    /// </summary>
    public class EffectThumbnailLoadedEventArgs : EventArgs
    {
        public EffectThumbnailLoadedEventArgs(string effectFilePath, BitmapSource thumbnail)
        {
            EffectFilePath = effectFilePath;
            Thumbnail = thumbnail;
        }

        public string EffectFilePath { get; }
        public BitmapSource Thumbnail { get; }
    }
}
