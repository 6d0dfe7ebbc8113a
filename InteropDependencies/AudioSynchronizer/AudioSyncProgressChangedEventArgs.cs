using System;

namespace InteropDependencies.AudioSynchronizer
{
    /// <summary>
    /// Progress of a running audio sync, as a percentage from 0 to 100.
    /// </summary>
    public class AudioSyncProgressChangedEventArgs : EventArgs
    {
        public AudioSyncProgressChangedEventArgs(double progress)
        {
            Progress = progress;
        }

        public double Progress { get; }
    }
}
