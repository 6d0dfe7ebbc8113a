using System;

namespace InteropDependencies.AudioSynchronizer
{
    /// <summary>
    /// The engine's gate for lining up the audio of the selected media: it starts and cancels a sync
    /// and reports its progress and end.
    /// </summary>
    public interface IAudioSynchronizerGate
    {
        event EventHandler AudioSyncStarted;

        event EventHandler<AudioSyncProgressChangedEventArgs> AudioSyncProgressChanged;

        event EventHandler<AudioSyncFinishedEventArgs> AudioSyncFinished;

        /// <summary>
        /// True when the selection holds media whose audio can be synced.
        /// </summary>
        bool CanSyncAudio();

        void SyncAudio();

        void CancelAudioSync();
    }
}
