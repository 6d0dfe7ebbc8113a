using System;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.Helpers
{
    /// <summary>
    /// Syncs caption assets with their corresponding media.
    /// </summary>
    public interface ICaptionSyncer
    {
        /// <summary>
        /// Gets the current sync state.
        /// </summary>
        CaptionSyncState CurrentSyncState { get; }

        /// <summary>
        /// Event that is fired when the sync state changes.
        /// </summary>
        /// <remarks>
        /// Consumers can listen for the sync to have finished/stopped by looking for the sync state to revert to
        /// <see cref="CaptionSyncState.Idle"/>
        /// </remarks>
        event EventHandler<WPFCommonFiles.CaptionSyncStateChangedEventArgs> CaptionSyncStateChanged;
        
        /// <summary>
        /// Whether the sync can be started.
        /// </summary>
        /// <returns>True if the sync can be started.  Otherwise, false.</returns>
        bool CanStartSync();

        /// <summary>
        /// Starts caption syncing.
        /// </summary>
        void StartSync();

        /// <summary>
        /// Whether syncing can be paused.
        /// </summary>
        /// <returns>True if syncing can be paused.  Otherwise, false.</returns>
        bool CanPauseSync();

        /// <summary>
        /// Pauses caption syncing if <see cref="CanPauseSync"/>.
        /// </summary>
        void PauseSync();

        /// <summary>
        /// Whether syncing can be resumed.
        /// </summary>
        /// <returns>True if syncing can be resumed.  Otherwise, false.</returns>
        bool CanResumeSync();

        /// <summary>
        /// Resumes sync if <see cref="CurrentSyncState"/> is <see cref="CaptionSyncState.Paused"/>.
        /// </summary>
        void ResumeSync();

        /// <summary>
        /// Stops the syncer completely - does not pause like with <see cref="PauseSync"/>.
        /// </summary>
        /// <remarks>Removes any remaining work.</remarks>
        void StopSync();

        /// <summary>
        /// Whether syncing can be stopped.
        /// </summary>
        /// <returns>True if syncing can be stopped.  Otherwise, false.</returns>
        bool CanStopSync();

        /// <summary>
        /// Any resources that should be removed/closed/deleted/etc.
        /// </summary>
        void CleanUp();
    }
}
