/*
 * Mutable holder pairing a start time with a duration, both long.
 */
using System.Runtime.CompilerServices;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    public class TrimmingConstants
    {
        public long StartTime { get; set; }
        public long Duration { get; set; }
    }
}
