/*
 * Carries the new export width and height when video dimensions change; both remain settable.
 */
using System;

namespace WPFCommonFiles.Exporter
{
    public class VideoDimensionChangedArgs : EventArgs
    {
        public VideoDimensionChangedArgs(int width, int height)
        {
            Height = height;
            Width = width;
        }

        public int Height { get; set; }

        public int Width { get; set; }
    }
}
