using WPFCommonFiles.DataTypes;
using InteropDependencies;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class MediaChangedOnTrackEventArgs : TimelineMediaEventArgs
    {
        public long StartTime { get; set; }
        /// <summary>
        /// The same start on the track as <see cref="StartTime"/>, under the name the timeline reads.
        /// </summary>
        public long StartTimeOnTrack { get => StartTime; set => StartTime = value; }
        public long ParameterStartTime { get; set; }
        public long AudioMediaStartTime { get; set; }
        public long Duration { get; set; }
        public double Stretch { get; set; }
        public string DisplayName { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Replacement stitch points; created empty and only filled, never replaced.
        /// </summary>
        public List<double> StitchTimes { get; } = new List<double>();
        public List<MediaSegment> MediaSegments { get; } = new List<MediaSegment>();
    }
}
