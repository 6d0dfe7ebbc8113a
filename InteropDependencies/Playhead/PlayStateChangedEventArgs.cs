/*
 * Event data with the new play state; IsPlaying is fixed when the event is created.
 */
using System;

namespace InteropDependencies.Playhead
{
    public class PlayStateChangedEventArgs : EventArgs
    {
        public PlayStateChangedEventArgs(bool isPlaying)
        {
            IsPlaying = isPlaying;
        }

        public bool IsPlaying { get; }
    }
}
