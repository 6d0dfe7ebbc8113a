/*
 * Event data with left, right, top and bottom padding as doubles; the property names start
 * lowercase.
 */
using System;
namespace WPFCommonFiles
{
    public class TextboxPaddingEventArgs : EventArgs
    {
        public double paddingLeft { get; set; }
        public double paddingRight { get; set; }
        public double paddingTop { get; set; }
        public double paddingBottom { get; set; }
    }
}
