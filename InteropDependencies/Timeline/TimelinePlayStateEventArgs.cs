using System;

namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Raised when the engine starts or stops playing the timeline.
    /// </summary>
    public class TimelinePlayStateEventArgs : EventArgs
    {
        /// <summary>
        /// True while the timeline is playing.
        /// </summary>
        public bool IsPlaying { get; set; }
    }
}
