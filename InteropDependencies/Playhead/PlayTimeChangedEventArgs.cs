using System;

namespace InteropDependencies.Playhead
{
    public class PlayTimeChangedEventArgs : EventArgs
    {
        public PlayTimeChangedEventArgs(long time)
        {
            Time = time;
        }

        /// <summary>
        /// The playback position, in frames.
        /// </summary>
        public long Time { get; }
    }
}
