#region Using directives
#endregion

namespace WPFTimeline.DataTypes
{
    /// <summary>
    /// Holds the tick data parameters for a larger timeline. All numeric values are stored in measurement-system-neutral (frames) notation
    /// Implements a version of the tick interval algorithm used in quicksilver. 
    /// </summary>
    public class TimelineTickData
    {
        /// <summary>
        /// All counts are in frames, not seconds, so the same data serves any frame rate.
        /// </summary>
        public TimelineTickData(int framesPerMajorTick, int minorTicksPerMajorTick, int tinyTicksPerMinorTick)
        {
            FramesPerMajorTick = framesPerMajorTick;
            MinorTicksPerMajorTick = minorTicksPerMajorTick;
            TinyTicksPerMinorTick = tinyTicksPerMinorTick;
        }

        /// <summary>
        /// For our frame rate this is the minimum possible unit.
        /// </summary>
        public int FramesPerMajorTick { get; private set; }

        /// <summary>
        /// Number of minor ticks per major tick.
        /// </summary>
        public int MinorTicksPerMajorTick { get; private set; }

        /// <summary>
        /// Number of "Tiny" ticks per minor tick.
        /// </summary>
        public int TinyTicksPerMinorTick { get; private set; }
    }
}
