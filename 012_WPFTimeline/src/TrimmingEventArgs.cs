/*
 * Event data holding one settable flag for whether trimming is underway.
 */
using System;

namespace WPFTimeline
{
    public class TrimmingEventArgs : EventArgs
    {
        public bool IsTrimming { get; set; }
    }
}
