/*
 * Drives a voice narration recording panel. It mirrors the device, mute, mic level and script
 * settings held by the narration gate, and starts or stops recording together with playback, an
 * enabled-state lock and an elapsed-time display. Values flow both ways: setters push user changes
 * to the gate, while gate events write back through the same setters with _updatingUI raised so
 * they are not echoed. A DispatcherTimer samples a Stopwatch to feed SecondsCounter and
 * TimerDisplay, and its first tick sets CanStopOrCancelRecording. Cancel asks
 * _voiceNarrationCancelOptions for a button choice that decides whether the take is kept, deleted
 * or restarted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.VoiceNarration;
using Prism.Commands;
using Prism.Mvvm;
using WPFCamtasia.UI;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using Resources = WPFElementsRes.Properties.Resources;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using IVoiceNarrationGate = InteropDependencies.VoiceNarration.IVoiceNarrationGate;
using UpdateNarrationScriptEventArgs = InteropDependencies.VoiceNarration.UpdateNarrationScriptEventArgs;
using UpdateVolumeEventArgs = InteropDependencies.VoiceNarration.UpdateVolumeEventArgs;
using UpdateVolumeSliderEventArgs = InteropDependencies.VoiceNarration.UpdateVolumeSliderEventArgs;

namespace WPFCamtasia.ViewModel
{
	public class NarrationViewModel : BindableBase, INarrationViewModel
	{
		private readonly IVoiceNarrationGate _narrationGate;
		private readonly IPlayerProvider _playerProvider;
		private readonly IUrlLauncherGate _urlLauncherGate;
		private readonly IDialogDisplayer _dialogDisplayer;
		private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
		/// <summary>
		/// Cutoff of 59:59, above which TimerDisplay keeps the hours field.
		/// </summary>
		private readonly TimeSpan _maxSecondsBeforeHoursDigit;

		/// <summary>
		/// Starts at -1 so the first assignment of 0 in StartTimer is not skipped by the equality
		/// check and TimerDisplay gets set.
		/// </summary>
		private int _secondsCounter = -1;
		/// <summary>
		/// While true, setters update bound values without writing them back to the narration gate.
		/// It is used during construction and during gate-driven updates.
		/// </summary>
		private bool _updatingUI;
		private System.Windows.Threading.DispatcherTimer _timer;
		private Stopwatch _stopWatch;
		private string _selectedAudioDevice;
		private bool _muteDuringRecording;
		private bool _isRecording;
		private string _timerDisplay;
		private bool _isAutoAdjustVolume;
		private bool _canStopOrCancelRecording;
		private int _currentVolumeLevel;
		private int _maxVolumeLevel;
		private double _currentVolume;
		private string _scriptText = string.Empty;

		public ObservableCollection<string> AudioDevices { get; } = new ObservableCollection<string>();

		public NarrationViewModel(
			IEditorInterop editorInterop,
			IEnabledState enabledState,
			IPlayerProvider playerProvider,
			IDialogDisplayer dialogDisplayer,
			GetVoiceNarrationCancelOptionsFunction voiceNarrationCancelOptions,
			IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker
		)
		{
			if (editorInterop is null)
				throw new ArgumentNullException(nameof(editorInterop));

			_narrationGate = editorInterop.GetNarrationGate();
			_urlLauncherGate = editorInterop.GetUrlLauncherGate();
			EnabledState = enabledState ?? throw new ArgumentNullException(nameof(enabledState));
			_playerProvider = playerProvider ?? throw new ArgumentNullException(nameof(playerProvider));
			_dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
			_editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
			_voiceNarrationCancelOptions = voiceNarrationCancelOptions ?? throw new ArgumentNullException(nameof(voiceNarrationCancelOptions));

			// With no gate, nothing is loaded and no events are wired, and the setters then skip
			// their gate calls.
			if (_narrationGate is not null)
			{
				// Update UI and do not update any model elements when setting these values.
				_updatingUI = true;
				_narrationGate.LoadAudioDevices(AudioDevices);
				SelectedAudioDevice = _narrationGate.GetSelectedAudioDevice();
				MuteDuringRecording = _narrationGate.GetMuteDuringRecording();

				CurrentVolumeLevel = _narrationGate.GetCurMicVolumeLevel();
				MaxVolumeLevel = _narrationGate.GetMaxMicVolumeLevel();

				// Forces the gate's auto-adjust off to match the false default of
				// IsAutoAdjustVolume.
				_narrationGate.SetAutoAdjustVolumeEnabled(false);

				_narrationGate.UpdateVolumeEvent += UpdateVolume;
				_narrationGate.UpdateVolumeSliderEvent += UpdateVolumeSlider;
				_narrationGate.UpdateDeviceEvent += UpdateDevice;
				_narrationGate.UpdateScriptEvent += UpdateScript;
			}
			_updatingUI = false;

			// Ticks twice a second, so each new whole second of the stopwatch shows up within
			// about one tick.
			_timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.DataBind)
			{
				Interval = TimeSpan.FromSeconds(0.5)
			};
			_timer.Tick += TimerTick;

			_stopWatch = new Stopwatch();
			_maxSecondsBeforeHoursDigit = TimeSpan.FromSeconds(3599);
		}

		public IEnabledState EnabledState { get; private set; }

		public string SelectedAudioDevice
		{
			get => _selectedAudioDevice;
			set
			{
				if (!_updatingUI && _narrationGate is not null)
				{
					_narrationGate.SetSelectedAudioDevice(value);
				}

				SetProperty(ref _selectedAudioDevice, value);
			}
		}

		public bool MuteDuringRecording
		{
			get => _muteDuringRecording;
			set
			{
				if (!_updatingUI && _narrationGate is not null)
				{
					_narrationGate.SetMuteDuringRecording(value);
				}

				SetProperty(ref _muteDuringRecording, value);
			}
		}

		public bool IsRecording
		{
			get => _isRecording;
			set
			{
				if (_isRecording == value)
				{
					return;
				}

				// These refusals apply only when starting. They return before SetProperty, so
				// IsRecording stays false and bindings see no change.
				if (!AudioDevices.Any()
					&& value)
				{
					_dialogDisplayer.DisplayMessageBox(string.Empty, Resources.IDS_No_Audio_Device, MessageBoxContentImage.Warning);
					return;
				}

				if (!_playerProvider.CanPlayPause()
					&& value)
				{
					_dialogDisplayer
						.DisplayDialog(
							new MessageBoxContent(
								_urlLauncherGate,
								string.Format(Resources.IDS_Unknown_Play_Error, "Camtasia"),
								MessageBoxContentImage.Warning,
								true,
								false));
					return;
				}

				// Starting arms the gate, starts indefinite playback, disables the Fancy element
				// and starts the clock, and stopping undoes these in reverse order. With
				// _updatingUI set, all of this is skipped and only the flag changes.
				if (!_updatingUI && _narrationGate is not null)
				{
					if (value)
					{
						_narrationGate.StartRecording();
						_playerProvider.PlayIndefinitely();
						EnabledState.Disable(EnabledStateElement.Fancy);

						StartTimer();
					}
					else
					{
						StopTimer();
						EnabledState.Enable(EnabledStateElement.Fancy);
						_playerProvider.Pause();
						_narrationGate.StopRecordingBehavior();
					}
				}

				SetProperty(ref _isRecording, value);
			}
		}

		public int SecondsCounter
		{
			get => _secondsCounter;
			set
			{
				if (_secondsCounter == value)
				{
					return;
				}
				_secondsCounter = value;

				// Example: 75 s gives "00:01:15", and removing the first three characters leaves
				// "01:15". 3725 s exceeds 3599 and shows "01:02:05".
				var seconds = TimeSpan.FromSeconds(_secondsCounter);
				if (seconds > _maxSecondsBeforeHoursDigit)
				{
					TimerDisplay = seconds.ToString();
				}
				else
				{
					TimerDisplay = seconds
						.ToString()
						.Remove(0, 3); // Strip the 00: and slcae it by everything after it
				}
			}
		}

		public string TimerDisplay
		{
			get => _timerDisplay;
			set => SetProperty(ref _timerDisplay, value);
		}

		public bool IsAutoAdjustVolume
		{
			get => _isAutoAdjustVolume;
			set
			{
				if (_isAutoAdjustVolume == value)
				{
					return;
				}

				if (!_updatingUI && _narrationGate is not null)
				{
					_narrationGate.SetAutoAdjustVolumeEnabled(value);
				}

				SetProperty(ref _isAutoAdjustVolume, value);
				// AudoAdjustToolTip is computed from this flag, so its change has to be raised by
				// hand.
				RaisePropertyChanged(nameof(AudoAdjustToolTip));
			}
		}

		public bool CanStopOrCancelRecording
		{
			get => _canStopOrCancelRecording;
			set
			{
				if (_canStopOrCancelRecording == value)
				{
					return;
				}

				SetProperty(ref _canStopOrCancelRecording, value);
			}
		}

		public string AudoAdjustToolTip => IsAutoAdjustVolume == false
			? Resources.IDS_Enable_Auto_Adjust
			: Resources.IDS_Disable_Auto_Adjust;

		public int CurrentVolumeLevel
		{
			get => _currentVolumeLevel;
			set
			{
				if (!_updatingUI && _narrationGate is not null)
				{
					_narrationGate.SetMicVolumeLevel(value);
				}

				SetProperty(ref _currentVolumeLevel, value);
			}
		}

		public int MaxVolumeLevel
		{
			get => _maxVolumeLevel;
			set => SetProperty(ref _maxVolumeLevel, value);
		}

		/// <summary>
		/// Live level reported by the gate's UpdateVolume event. It is separate from
		/// CurrentVolumeLevel, which is sent to SetMicVolumeLevel.
		/// </summary>
		public double CurrentVolume
		{
			get => _currentVolume;
			set => SetProperty(ref _currentVolume, value);
		}

		public string ScriptText
		{
			get => _scriptText;
			set
			{
				if (_scriptText == value)
				{
					return;
				}

				_scriptText = value;

				// Unlike the other setters, this ignores _updatingUI, so a script arriving through
				// UpdateScript is also sent back to SetScriptText.
				if (_narrationGate is not null)
				{
					_narrationGate.SetScriptText(value);
				}

				RaisePropertyChanged(nameof(ScriptText));
			}
		}

		private void StartTimer()
		{
			if (_timer is null || _stopWatch is null)
			{
				return;
			}
			SecondsCounter = 0;
			_stopWatch.Start();
			_timer.Start();
		}

		private void StopTimer()
		{
			// Cleared before the null check, so CanToggleIsRecording refuses to stop again until
			// the next run's first tick.
			CanStopOrCancelRecording = false;

			if (_timer is null || _stopWatch is null)
			{
				return;
			}
			_stopWatch.Reset();
			_timer.Stop();
			SecondsCounter = 0;
		}

		private void TimerTick(object sender, EventArgs e)
		{
			// The first tick after StartTimer, about 0.5 s in, sets the flag that lets
			// CanToggleIsRecording allow stopping.
			if (!CanStopOrCancelRecording)
			{
				CanStopOrCancelRecording = true;
			}

			if (_stopWatch is null)
			{
				return;
			}
			// Truncates, so 2.9 s of elapsed time shows as 2.
			SecondsCounter = (int)_stopWatch.Elapsed.TotalSeconds;
		}

		private void UpdateVolume(object sender, UpdateVolumeEventArgs args)
		{
			CurrentVolume = args.CurrentLevel;
		}

		/// <summary>
		/// Raised by the gate when devices change. If the selected device differs while recording,
		/// IsRecording is set false with _updatingUI raised, which skips the setter's gate block,
		/// so the timer, enabled state and player are stopped here directly.
		/// </summary>
		private void UpdateDevice(object sender, EventArgs args)
		{
			_updatingUI = true;
			var devices = _narrationGate.GetSelectedAudioDevice();
			if (SelectedAudioDevice != devices
				&& IsRecording)
			{
				StopTimer();
				IsRecording = false;
				EnabledState.Enable(EnabledStateElement.Fancy);
				_playerProvider.Pause();
			}
			// Reloads the list and reads the selection, mic level and maximum back from the gate
			// without echoing them to it.
			_narrationGate.LoadAudioDevices(AudioDevices);
			SelectedAudioDevice = devices;
			CurrentVolumeLevel = _narrationGate.GetCurMicVolumeLevel();
			MaxVolumeLevel = _narrationGate.GetMaxMicVolumeLevel();
			_updatingUI = false;
		}

		private void UpdateScript(object sender, UpdateNarrationScriptEventArgs args)
		{
			ScriptText = args.ScriptText;
		}

		private void UpdateVolumeSlider(object sender, UpdateVolumeSliderEventArgs args)
		{
			// Guarded so that a slider move reported by the gate is not written back through
			// SetMicVolumeLevel.
			_updatingUI = true;
			CurrentVolumeLevel = args.CurrentVolumeLevel;
			_updatingUI = false;
		}

		public void ControlVolumeMonitor(bool enable)
		{
			if (_narrationGate is null)
			{
				return;
			}

			if (enable)
			{
				_narrationGate.StartMonitorAudio();
			}
			else
			{
				_narrationGate.StopMonitorAudio();
			}
		}

		/// <summary>
		/// Clears IsRecording and then stops the engine without auto-delete.
		/// </summary>
		public void StopRecording()
		{
			IsRecording = false;
			StopRecordingEngine(false);
		}

		private void StopRecordingEngine(bool autoDeleteRecording)
		{
			_narrationGate?.StopRecordingEngine(autoDeleteRecording);
		}

		#region Commands

		/// <summary>
		/// Starting needs main-window key bindings enabled. While recording, only
		/// CanStopOrCancelRecording matters, and it stays false until the first timer tick.
		/// </summary>
		public bool CanToggleIsRecording()
			=> (!IsRecording && EnabledState.MainWindowKeyBindingsEnabled)
			|| CanStopOrCancelRecording;

		private void ToggleIsRecording()
		{
			if (!CanToggleIsRecording())
			{
				return;
			}

			// Flips the flag through the IsRecording setter, which may refuse to start. Whenever
			// the flag ends up false, the engine is stopped without auto-delete and a voice
			// narration analytics event is tracked.
			IsRecording ^= true;

			if (IsRecording == false)
			{
				StopRecordingEngine(false);
				_editingAnalyticsEventTrackerTracker.AddedVoiceNarration();
			}
		}

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public ICommand ToggleIsRecordingCommand => _toggleIsRecordingCommand ??= new DelegateCommand(ToggleIsRecording);
		private ICommand _toggleIsRecordingCommand;

		private void CancelRecording()
		{
			if (!IsRecording)
			{
				return;
			}

			// Recording stops before the choice is asked for, so the timer, playback and Fancy
			// lock are released while the user decides.
			IsRecording = false;

			// Primary and Secondary both stop the engine with auto-delete, and Primary then starts
			// a new recording. Third stops it without auto-delete, and any other result makes no
			// engine call.
			switch (_voiceNarrationCancelOptions())
			{
				case ReusableDialogButtonType.Primary:
					// Restart
					StopRecordingEngine(true);
					IsRecording = true;
					break;

				case ReusableDialogButtonType.Secondary:
					// Delete
					StopRecordingEngine(true);
					break;

				case ReusableDialogButtonType.Third:
					// Save
					StopRecordingEngine(false);
					break;
			}
		}

		public ICommand CancelRecordingCommand => _cancelRecordingCommand ??= new DelegateCommand(CancelRecording);
		private ICommand _cancelRecordingCommand;
		private GetVoiceNarrationCancelOptionsFunction _voiceNarrationCancelOptions;

		#endregion
	}

	/// <summary>
	/// Button order matches CancelRecording: Primary is Restart, Secondary is Delete and Third is
	/// Save. The help and window close buttons are hidden.
	/// </summary>
	class VoiceNarrationCancelRecordingDialogViewModel : ReusableDialogViewModel
	{
		public VoiceNarrationCancelRecordingDialogViewModel()
		{
			PrimaryButtonText = Resources.IDS_Restart;
			SecondaryButtonText = Resources.IDS_Delete;
			ThirdButtonText = Resources.IDS_Save;
			HeaderText = Resources.IDS_VoiceNarrationCancelDialog_HeaderText;
			ShowThirdActionButton = true;
			ShowHelpButton = false;
			ShowWindowCloseButton = false;
		}
	}
}
