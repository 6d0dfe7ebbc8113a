/*
 * Carries a new caption size in an event.
 */
using System;
using System.Windows;


namespace WPFCommonFiles
{
    public class CaptionDimensionsChangedEventArgs : EventArgs
    {
        public Size Size
        {
            get;
            set;
        }
    }
}
