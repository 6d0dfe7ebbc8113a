/*
 * Pairs a path with its loaded BitmapSource so handlers can match the thumbnail to its item.
 */
using System;
using System.Windows.Media.Imaging;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class BinThumbLoadedEventArgs : EventArgs
    {
        public string Path { get; set; }
        public BitmapSource Source { get; set; }
    }
}
