using System;
using System.Threading;
using System.Windows;
using InteropDependencies.Captions;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFCamtasia.Helpers
{
    /// <summary>
    /// Keeps caption syncing in step with the player's play state.
    /// </summary>
	public class CaptionSyncer : ICaptionSyncer
	{
		/// <summary>
		/// Records which command is waiting for the next play-state change, so the handler knows
		/// how to read that change.
		/// </summary>
		private enum CaptionSyncAction
		{
			None,
			Start,
			Pause,
			Resume,
			Stop
		}

		// fields for state track
		private CaptionSyncAction _syncAction = CaptionSyncAction.None;

		// dependencies
		private ICaptionsGate _captionsGate;
		private IPlayerProvider _playerProvider;
		private IEnabledState _enabledState;

        /// <summary>
        /// Constructor
        /// </summary>
		public CaptionSyncer(ICaptionsGate captionsGate, IPlayerProvider playerProvider, IEnabledState enabledState)
		{
			_captionsGate = captionsGate;
			_playerProvider = playerProvider;
			_enabledState = enabledState;

			// A null gate means no events arrive and the syncer never leaves Inactive on its own.
			if (_captionsGate != null)
			{
				// subscribe to gate event
				_captionsGate.PlayStateChanged += new EventHandler<TimelinePlayStateEventArgs>(PlayStateChangedHandler);
			}
		}

        /// <summary>
        /// Unsubscribe to gate event.
        /// </summary>
		public void CleanUp()
		{
			if (_captionsGate != null)
			{
				// Removing works with a new delegate instance because delegates compare by target
				// and method.
				_captionsGate.PlayStateChanged -= new EventHandler<TimelinePlayStateEventArgs>(PlayStateChangedHandler);
			}
		}

		// state track
		private CaptionSyncState _captionSyncState = CaptionSyncState.Inactive;
		public CaptionSyncState CurrentSyncState
		{
			get { return _captionSyncState; }
			set
			{
				if (_captionSyncState == value) return;
				_captionSyncState = value;
				OnCaptionSyncStateChanged(new CaptionSyncStateChangedEventArgs() { SyncState = _captionSyncState });
			}
		}

        /// <summary>
        /// Event when changing sync stated.
        /// </summary>
		public event EventHandler<CaptionSyncStateChangedEventArgs> CaptionSyncStateChanged;
		protected void OnCaptionSyncStateChanged(CaptionSyncStateChangedEventArgs e)
		{
			EventHandler<CaptionSyncStateChangedEventArgs> changedEvent = CaptionSyncStateChanged;
			if (changedEvent != null)
			{
				changedEvent(this, e);
			}
		}

        /// <summary>
        /// Simple helps. If current thread is UI thread, just do it,
        /// but if we are on background thread, flip to UI thread.
        /// </summary>
		private static void InvokeIfNecessary(Action action)
		{
			// Events may come from a background thread, but the state and the enabled flags must
			// change on the UI thread.
			if (Thread.CurrentThread == Application.Current.Dispatcher.Thread)
			{
				action();
			}
			else
			{
				Application.Current.Dispatcher.BeginInvoke(action);
			}
		}

		// Main player play state changed handler
		private void PlayStateChangedHandler(object sender, TimelinePlayStateEventArgs e)
		{
			// After any event the pending action is reset to None, so only the first matching
			// change is acted on; later stops fall into the reset branch.
			switch (_syncAction)
			{
				case CaptionSyncAction.Start:
				case CaptionSyncAction.Resume:
					if (e.IsPlaying)
					{
						InvokeIfNecessary(() =>
						{
							CurrentSyncState = CaptionSyncState.Active;
							// While syncing, the playback stopper is turned off and the rest of
							// the UI is disabled, and they are restored together when syncing goes
							// inactive.
							_captionsGate.DisablePlaybackStopper();
							_enabledState.Disable(EnabledStateElement.All); // disable playback
						});
					}
					break;

				case CaptionSyncAction.Pause:
					if (!e.IsPlaying)
					{
						InvokeIfNecessary(() => CurrentSyncState = CaptionSyncState.Paused);
					}
					break;

				case CaptionSyncAction.None:
				case CaptionSyncAction.Stop:
				default:
					if (!e.IsPlaying)
					{
						InvokeIfNecessary(() =>
						{
							_enabledState.Enable(EnabledStateElement.All);  // enable everything
							_captionsGate.EnablePlaybackStopper();
							CurrentSyncState = CaptionSyncState.Inactive;
						});
					}
					break;
			}

			_syncAction = CaptionSyncAction.None;
		}

        /// <summary>
        /// Can start sync.
        /// </summary>
		public bool CanStartSync()
		{
			return CurrentSyncState == CaptionSyncState.Inactive && _playerProvider.CanPlayPause();
		}

        /// <summary>
        /// Start caption syncing.
        /// </summary>
		public void StartSync()
		{
			if (!CanStartSync())
				return;

			_syncAction = CaptionSyncAction.Start;
			_playerProvider.Play();
		}

        /// <summary>
        /// Can pause syncing.
        /// </summary>
		public bool CanPauseSync()
		{
			return CurrentSyncState == CaptionSyncState.Active;
		}

        /// <summary>
        /// Pausing syncing.
        /// </summary>
		public void PauseSync()
		{
			if (!CanPauseSync())
				return;

			_syncAction = CaptionSyncAction.Pause;
			// enable captions apply to timeline so that it does not disable the Apply button
			_enabledState.Enable(EnabledStateElement.CaptionsApply);
			_playerProvider.Pause();
			_enabledState.Disable(EnabledStateElement.CaptionsApply);
		}

        /// <summary>
        /// Can resume sync.
        /// </summary>
		public bool CanResumeSync()
		{
			return CurrentSyncState == CaptionSyncState.Paused;
		}

        /// <summary>
        /// Resuming syncing for captions.
        /// </summary>
		public void ResumeSync()
		{
			if (!CanResumeSync())
				return;

			_syncAction = CaptionSyncAction.Resume;
			// enable captions apply to timeline so that it does not disable the Apply button
			_enabledState.Enable(EnabledStateElement.CaptionsApply);
			_playerProvider.Play();
			_enabledState.Disable(EnabledStateElement.CaptionsApply);
		}

        /// <summary>
        /// Can stop syncing for captions.
        /// </summary>
		public bool CanStopSync()
		{
			return CurrentSyncState == CaptionSyncState.Active || CurrentSyncState == CaptionSyncState.Paused;
		}

        /// <summary>
        /// Stopping syncing for captions.
        /// </summary>
		public void StopSync()
		{
			if (!CanStopSync())
				return;

			// A paused player raises no further play-state change, so the cleanup is done directly
			// here instead of waiting for the handler.
			if (CurrentSyncState == CaptionSyncState.Paused)
			{
				// the player is not playing, don't need to listen to player play state changed, go inactive now
				CurrentSyncState = CaptionSyncState.Inactive;
				_syncAction = CaptionSyncAction.None;
				_enabledState.Enable(EnabledStateElement.All);  // enable everything
				_captionsGate.EnablePlaybackStopper();
			}
			else
			{
				_syncAction = CaptionSyncAction.Stop;
				_playerProvider.StopPlayer();
			}
		}
	}
}
