/*
 * Event data with four independent settable flags, each marking one aspect of a media range as
 * changed.
 */
using System;

namespace WPFTimeline.Media;

public class MediaRangeChangedEventArgs : EventArgs
{
    public bool StartTimeOnTrackChanged { get; set; }

    public bool DurationChanged { get; set; }

    public bool StretchChanged { get; set; }

    public bool ParameterStartTimeChanged { get; set; }
}
