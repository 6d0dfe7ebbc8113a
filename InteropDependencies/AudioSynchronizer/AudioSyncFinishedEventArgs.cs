using System;

namespace InteropDependencies.AudioSynchronizer
{
    /// <summary>
    /// Raised when an audio sync ends, with how it ended.
    /// </summary>
    public class AudioSyncFinishedEventArgs : EventArgs
    {
        public AudioSyncFinishedEventArgs(AudioSyncFinishedStatus status)
        {
            Status = status;
        }

        public AudioSyncFinishedStatus Status { get; }
    }
}
