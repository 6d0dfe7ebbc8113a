/*
 * Event data with two unsigned integers: a preview length and a preview time.
 */
using System;
namespace WPFCommonFiles
{
    public class PreviewUpdateEventArgs : EventArgs
    {
        public uint PreviewLength { get; set; }
        public uint PreviewTime { get; set; }
    }
}
