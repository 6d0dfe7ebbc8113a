using WPFCommonFiles.DataTypes;
using InteropDependencies;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class MediaChangedOnTrackEventArgs : TimelineMediaEventArgs
    {
        public long StartTime { get; set; }
        public long AudioMediaStartTime { get; set; }
        public long Duration { get; set; }
        public double Stretch { get; set; }
        public string DisplayName { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Replacement stitch points; created empty and only filled, never replaced.
        /// </summary>
        public List<double> StitchTimes { get; } = new List<double>();
    }
}
