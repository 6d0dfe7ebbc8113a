using System;

namespace InteropDependencies.AudioAnalyzer
{
    /// <summary>
    /// Raised when the playback gain of the whole timeline changed; the gain is a linear factor
    /// (1 is unchanged, 0 is silence).
    /// </summary>
    public class TimelineGainChangedEventArgs : EventArgs
    {
        public TimelineGainChangedEventArgs(double gain)
        {
            Gain = gain;
        }

        public double Gain { get; }
    }
}
