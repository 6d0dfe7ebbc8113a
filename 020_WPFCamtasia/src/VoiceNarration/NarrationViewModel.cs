/*
 * Backs the voice narration panel. It mirrors microphone settings and levels from the narration
 * gate and starts and stops recording together with timeline playback. It also shows elapsed time
 * and acts on the user's choice in the cancel dialog. Setters push user changes to the gate unless
 * _updatingUI is set, which happens while values come from the gate itself, so they are not echoed
 * back. Starting a recording starts the gate, playback, the timer and key-binding suppression. The
 * first timer tick then enables stop and cancel and raises NarrationProcessStarted.
 * StopRecordingEngine raises NarrationProcessEnded. Script text can be written to a temporary file
 * and handed to the integration object for audio or script generation.
 */
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.VoiceNarration;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.UI;
using WPFCommonFiles.Storage;
using SystemInterface.IO;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Onboarding;
using WPFCommonViewModel.Command;
using WPFSharedFiles.DeploymentTool;
using IO = System.IO;
using static NeverTranslateNS.NeverTranslateClass;
using WPFSharedFiles;
using WPFSharedFiles.Extensions;
using WPFSharedFiles.Dialogs;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using ReusableDialogButtonType = WPFSharedFiles.Dialogs.ReusableDialogButtonType;
using IVoiceNarrationGate = InteropDependencies.VoiceNarration.IVoiceNarrationGate;
using UpdateNarrationScriptEventArgs = InteropDependencies.VoiceNarration.UpdateNarrationScriptEventArgs;
using UpdateVolumeEventArgs = InteropDependencies.VoiceNarration.UpdateVolumeEventArgs;
using UpdateVolumeSliderEventArgs = InteropDependencies.VoiceNarration.UpdateVolumeSliderEventArgs;

namespace WPFCamtasia.VoiceNarration
{
    public class NarrationViewModel : BindableBase, INarrationViewModel
    {
        #region Fields
        
        private readonly IVoiceNarrationGate _narrationGate;
        private readonly IPlayerProvider _playerProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IDialogDisplayer _dialogDisplayer;
        private readonly IVoiceNarrationConfig _voiceNarrationConfig;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly IAudiateIntegration _audiateIntegration;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IFile _file;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;

        /// <summary>
        /// While true, the SelectedAudioDevice, MuteDuringRecording, IsRecording,
        /// IsAutoAdjustVolume and CurrentVolumeLevel setters update only view state and skip their
        /// calls into the gate.
        /// </summary>
        private bool _updatingUI;
        private DispatcherTimer _timer;
        private Stopwatch _stopWatch;
        private bool _initialized;
        private string _selectedAudioDevice;
        private bool _muteDuringRecording;
        private bool _isRecording;
        /// <summary>
        /// Starts at -1 so that the SecondsCounter = 0 in StartTimer gets past the equality guard
        /// and produces the first TimerDisplay value.
        /// </summary>
        private int _secondsCounter = -1;
        private string _timerDisplay;
        private bool _isAutoAdjustVolume;
        private bool _canStopOrCancelRecording;
        private int _currentVolumeLevel;
        private int _maxVolumeLevel;
        private string _scriptText = string.Empty;
        private double _currentVolume;

        private ICommand _toggleIsRecordingCommand;
        /// <summary>
        /// 3599 seconds is 59:59, the largest elapsed time shown without an hours field.
        /// </summary>
        private readonly TimeSpan _maxSecondsBeforeHoursDigit = TimeSpan.FromSeconds(3599);
        private ICommand _cancelRecordingCommand;

        /// <summary>
        /// Shows the cancel-recording dialog and returns the button that was pressed.
        /// CancelRecording switches on that result.
        /// </summary>
        private GetVoiceNarrationCancelOptionsFunction _voiceNarrationCancelOptions;
        #endregion

        #region Construction

        public NarrationViewModel(IVoiceNarrationGate narrationGate, IUrlLauncherGate urlLauncherGate, IEnabledState enabledState,
            IPlayerProvider playerProvider, IDialogDisplayer dialogDisplayer, IVoiceNarrationConfig voiceNarrationConfig,
            GetVoiceNarrationCancelOptionsFunction voiceNarrationCancelOptions, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IAudiateIntegration audiateIntegration, IDeploymentSwitchProvider deploymentSwitchProvider, IOnboardingToolTips onboardingToolTips,
            ITooltipPopupViewModelProvider tooltipPopupViewModelProvider, ITempDirectoryStorageManager tempDirectoryStorageManager,
            IFile file, IUniqueNameCreator uniqueNameCreator)
        {
            _narrationGate = narrationGate ?? throw new ArgumentNullException(nameof(narrationGate));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            EnabledState = enabledState ?? throw new ArgumentNullException(nameof(enabledState));
            _playerProvider = playerProvider ?? throw new ArgumentNullException(nameof(playerProvider));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            _voiceNarrationConfig = voiceNarrationConfig ?? throw new ArgumentNullException(nameof(voiceNarrationConfig));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _audiateIntegration = audiateIntegration ?? throw new ArgumentNullException(nameof(audiateIntegration));
            _voiceNarrationCancelOptions = voiceNarrationCancelOptions ?? throw new ArgumentNullException(nameof(voiceNarrationCancelOptions));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
            OnboardingToolTips = onboardingToolTips ?? throw new ArgumentNullException(nameof(onboardingToolTips));
            TooltipPopupViewModelProvider = tooltipPopupViewModelProvider ?? throw new ArgumentNullException(nameof(tooltipPopupViewModelProvider));

            ShouldShowAudiate = _deploymentSwitchProvider.ShowAudiate();

            // The flag is raised so that the initial values read from the gate are stored without
            // being written back to it.
            _updatingUI = true;
            MuteDuringRecording = _narrationGate.GetMuteDuringRecording();
            CurrentVolumeLevel = _narrationGate.GetCurMicVolumeLevel();
            MaxVolumeLevel = _narrationGate.GetMaxMicVolumeLevel();
            _updatingUI = false;
            // Auto-adjust is switched off on the gate at construction, which matches the false
            // default of _isAutoAdjustVolume.
            _narrationGate.SetAutoAdjustVolumeEnabled(false);

            _narrationGate.UpdateVolumeEvent += UpdateVolume;
            _narrationGate.UpdateVolumeSliderEvent += UpdateVolumeSlider;
            _narrationGate.UpdateDeviceEvent += UpdateDevice;
            _narrationGate.UpdateScriptEvent += UpdateScript;
            // DispatcherTimer ticks on the dispatcher thread, so TimerTick can set bound
            // properties directly. Each tick resynchronises from the stopwatch rather than
            // counting ticks.
            _timer = new DispatcherTimer(DispatcherPriority.DataBind) {Interval = TimeSpan.FromSeconds(0.5)};
            _timer.Tick += TimerTick;
            _stopWatch = new Stopwatch();

            // Observe re-evaluates the predicates whenever IsRecording changes, so both generate
            // commands are disabled during a recording.
            GenerateAudioCommand = new ActionCommand(GenerateAudio, () => !IsRecording).Observe(this, nameof(IsRecording));
            GenerateScriptCommand = new ActionCommand(GenerateScript, () => !IsRecording).Observe(this, nameof(IsRecording));
        }

        #endregion

        #region Events

        public event EventHandler NarrationProcessStarted;
        public event EventHandler NarrationProcessEnded;

        #endregion

        #region Properties

        public ICommand GenerateAudioCommand { get; }

        public ICommand GenerateScriptCommand { get; }

        public ObservableCollection<string> AudioDevices { get; private set; } = new ObservableCollection<string>();

        public IEnabledState EnabledState { get; private set; }

        public string SelectedAudioDevice
        {
            get => _selectedAudioDevice;
            set
            {
                // The gate is updated before the property changes. LastUsedMic is written on every
                // set, including gate-driven ones, and the config ignores null.
                if (!_updatingUI)
                    _narrationGate.SetSelectedAudioDevice(value);
                SetProperty(ref _selectedAudioDevice, value);
                _voiceNarrationConfig.LastUsedMic = _selectedAudioDevice;
            }
        }

        public bool MuteDuringRecording
        {
            get => _muteDuringRecording;
            set
            {
                if (!_updatingUI)
                    _narrationGate.SetMuteDuringRecording(value);
                SetProperty(ref _muteDuringRecording, value);
            }
        }

        public bool IsRecording
        {
            get => _isRecording;
            set
            {
                if (_isRecording == value)
                    return;

                // Only turning recording on is guarded. With no audio device, or when the player
                // cannot play or pause, a message is shown and the property stays false.
                if (!AudioDevices.Any() && value)
                {
                    _dialogDisplayer.DisplayMessageBox(String.Empty, Resources.IDS_No_Audio_Device, MessageBoxContentImage.Error);
                    return;
                }
                if (!_playerProvider.CanPlayPause() && value)
                {
                    _dialogDisplayer.DisplayDialog(new MessageBoxContent(_urlLauncherGate, string.Format(Resources.IDS_Unknown_Play_Error, "Camtasia Editor"), MessageBoxContentImage.Information, showSupportLink: true, showFileFormatSupportLink: false));
                    return;
                }

                if (!_updatingUI)
                {
                    // On start, the gate begins recording before playback, and main-window key
                    // bindings stay disabled until the stop branch re-enables them. Stopping
                    // reverses these steps in the opposite order.
                    if (value)
                    {
                        _narrationGate.StartRecording();
                        _playerProvider.PlayIndefinitely();
                        EnabledState.Disable(EnabledStateElement.MainWindowKeyBindings);
                        StartTimer();
                    }
                    else
                    {
                        StopTimer();
                        EnabledState.Enable(EnabledStateElement.MainWindowKeyBindings);
                        _playerProvider.Pause();
                        _narrationGate.StopRecordingBehavior();
                    }
                }

                // The field is set after the side effects, so bindings see the new state only once
                // recording and playback have already changed.
                SetProperty(ref _isRecording, value);
            }
        }

        public int SecondsCounter
        {
            get => _secondsCounter;
            set
            {
                if (_secondsCounter == value)
                    return;

                _secondsCounter = value;
                // For example, 75 seconds gives "00:01:15", and removing the first three
                // characters shows "01:15". A value of 3600 gives "01:00:00", which is shown
                // whole.
                TimeSpan time = TimeSpan.FromSeconds(_secondsCounter);
                if (time <= _maxSecondsBeforeHoursDigit)
                    // removes hours from string
                    TimerDisplay = time.ToString().Remove(0, 3);
                else
                    TimerDisplay = time.ToString();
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
                    return;

                if (!_updatingUI)
                    _narrationGate.SetAutoAdjustVolumeEnabled(value);
                SetProperty(ref _isAutoAdjustVolume, value);

                // AudoAdjustToolTip is computed from IsAutoAdjustVolume, so its change has to be
                // announced here.
                RaisePropertyChanged(nameof(AudoAdjustToolTip));
            }
        }

        /// <summary>
        /// False from the start of a recording until the first timer tick. StopTimer clears it
        /// again.
        /// </summary>
        public bool CanStopOrCancelRecording
        {
            get => _canStopOrCancelRecording;
            set
            {
                if (_canStopOrCancelRecording == value)
                    return;

                SetProperty(ref _canStopOrCancelRecording, value);
            }
        }

        public string AudoAdjustToolTip
        {
            get
            {
                if (IsAutoAdjustVolume)
                    return Resources.IDS_Disable_Auto_Adjust;
                return Resources.IDS_Enable_Auto_Adjust;
            }
        }

        public int CurrentVolumeLevel
        {
            get => _currentVolumeLevel;
            set
            {
                if (!_updatingUI)
                    _narrationGate.SetMicVolumeLevel(value);
                SetProperty(ref _currentVolumeLevel, value);
            }
        }

        public int MaxVolumeLevel
        {
            get => _maxVolumeLevel;
            set => SetProperty(ref _maxVolumeLevel, value);
        }

        /// <summary>
        /// Live input level taken from the gate's UpdateVolume event. It is never sent back to the
        /// gate.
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
                    return;

                _scriptText = value;
                // There is no _updatingUI check here, so text that arrives through UpdateScript is
                // also passed back to the gate. Only the equality guard stops repeats.
                _narrationGate?.SetScriptText(value);
                RaisePropertyChanged();
            }
        }

        public bool ShouldShowAudiate { get; }

        public IOnboardingToolTips OnboardingToolTips { get; }

        public ITooltipPopupViewModelProvider TooltipPopupViewModelProvider { get; }

        #endregion

        #region Methods

        public void InitializeAudioDevices()
        {
            // The device list is loaded once. Later device changes arrive through UpdateDevice.
            if (_initialized)
                return;
            var tempAudioDevices = _narrationGate.LoadAudioDevices();
            AudioDevices.Clear();
            AudioDevices.AddRange(tempAudioDevices);
            // Runs with _updatingUI false, so the chosen device is also set on the gate.
            InitializeSelectedAudioDevice();
            _initialized = true;
        }

        private void InitializeSelectedAudioDevice()
        {
            if (AudioDevices.Any())
            {
                // The last used microphone from the config is preferred, otherwise the first
                // device. For example, with devices [A, B], a stored B selects B and a stored C
                // selects A. An empty list selects null.
                var lastUsedMic = AudioDevices.Where(device => device == _voiceNarrationConfig.LastUsedMic);
                SelectedAudioDevice = lastUsedMic.Any() ? lastUsedMic.First() : AudioDevices.First();
            }
            else
            {
                SelectedAudioDevice = null;
            }
        }

        private void StartTimer()
        {
            if (_timer == null || _stopWatch == null)
                return;

            // The counter is reset before the stopwatch starts. The stopwatch was reset in
            // StopTimer, so elapsed time counts from zero.
            SecondsCounter = 0;
            _stopWatch.Start();
            _timer.Start();
        }

        private void StopTimer()
        {
            // Cleared before the null check, so stop and cancel are disabled even when the timer
            // objects are missing.
            CanStopOrCancelRecording = false;
            if (_timer == null || _stopWatch == null)
                return;

            _stopWatch.Reset();
            _timer.Stop();
            SecondsCounter = 0;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // The first tick, about half a second after starting, enables stop and cancel and
            // announces the narration process. Until then CanToggleIsRecording rejects a stop.
            if (CanStopOrCancelRecording == false)
            {
                CanStopOrCancelRecording = true;
                NarrationProcessStarted?.Invoke(this, EventArgs.Empty);
            }
            if (_stopWatch == null)
                return;

            //each time the timer ticks we realign it to match the actual elapsed time
            SecondsCounter = (int) _stopWatch.Elapsed.TotalSeconds;
        }

        private void UpdateVolume(object sender, UpdateVolumeEventArgs args)
        {
            CurrentVolume = args.CurrentLevel;
        }

        private void UpdateDevice(object sender, EventArgs args)
        {
            // Everything in this handler runs with _updatingUI set, so the IsRecording = false
            // below skips the gate's stop behaviour. That is why the timer, key bindings and
            // playback are handled by hand first.
            _updatingUI = true;
            string currentSelectedAudioDevice = _narrationGate.GetSelectedAudioDevice();
            if (SelectedAudioDevice != currentSelectedAudioDevice && IsRecording)
            {
                StopTimer();
                IsRecording = false;
                EnabledState.Enable(EnabledStateElement.MainWindowKeyBindings);
                _playerProvider.Pause();
            }
            // Reloads the device list and levels from the gate, and takes the gate's selected
            // device without writing it back.
            var tempAudioDevices = _narrationGate.LoadAudioDevices();
            AudioDevices.Clear();
            AudioDevices.AddRange(tempAudioDevices);
            SelectedAudioDevice = currentSelectedAudioDevice;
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
            // The slider value comes from the gate, so the flag keeps the CurrentVolumeLevel
            // setter from sending it back.
            _updatingUI = true;
            CurrentVolumeLevel = args.CurrentVolumeLevel;
            _updatingUI = false;
        }

        public void ControlVolumeMonitor(bool enable)
        {
            if (enable)
                _narrationGate.StartMonitorAudio();
            else
                _narrationGate.StopMonitorAudio();
        }

        public void StopRecording()
        {
            // Has no effect on the recording state if it is already false. The engine is then told
            // to keep the recording, and NarrationProcessEnded is raised.
            IsRecording = false;
            StopRecordingEngine(false);
        }

        private void StopRecordingEngine(bool autoDeleteRecording)
        {
            _narrationGate?.StopRecordingEngine(autoDeleteRecording);
            NarrationProcessEnded?.Invoke(this, EventArgs.Empty);
        }
        public bool CanToggleIsRecording()
        {
            // Starting needs no active recording and enabled main-window key bindings. Stopping
            // needs CanStopOrCancelRecording, so a toggle before the first timer tick is ignored.
            return (!IsRecording && EnabledState.MainWindowKeyBindingsEnabled) || CanStopOrCancelRecording;
        }

        private void ToggleIsRecording()
        {
            if (CanToggleIsRecording() == false)
                return;

            // Checked only after CanToggleIsRecording, so the disabled-recording message appears
            // only when a toggle would otherwise be allowed.
            if (!_deploymentSwitchProvider.IsRecordingEnabled())
            {
                _dialogDisplayer.DisplayMessageBox(String.Empty, Resources.IDS_Recording_Disabled, MessageBoxContentImage.Error);
                return;
            }

            IsRecording = !IsRecording;  
            
            // After a stop, the engine keeps the recording and the narration is counted in
            // analytics.
            if (!IsRecording)
            {
                StopRecordingEngine(false);
                _editingAnalyticsEventTrackerTracker.AddedVoiceNarration();
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand ToggleIsRecordingCommand => _toggleIsRecordingCommand ?? (_toggleIsRecordingCommand = new DelegateCommand(ToggleIsRecording));

        private void CancelRecording()
        {
            if (!IsRecording) return;

            // Recording is stopped, along with the timer, playback and the gate's recording
            // behaviour, before the dialog is shown.
            IsRecording = false;
            switch (_voiceNarrationCancelOptions())
            {
                // Primary means restart: the take is deleted and recording starts again. Secondary
                // deletes the take, and the third button keeps it. Any other result stops neither
                // the engine nor raises NarrationProcessEnded.
                case ReusableDialogButtonType.PrimaryButton:
                    StopRecordingEngine(autoDeleteRecording: true);
                    IsRecording = true; //restart audio recording
                    break;
                case ReusableDialogButtonType.SecondaryButton:
                    StopRecordingEngine(autoDeleteRecording: true);
                    break;
                case ReusableDialogButtonType.ThirdButton:
                    StopRecordingEngine(autoDeleteRecording: false);
                    break;
                default:
                    break;
            }
        }
        public ICommand CancelRecordingCommand => _cancelRecordingCommand ?? (_cancelRecordingCommand = new DelegateCommand(CancelRecording));

        private void GenerateAudio()
        {
            _editingAnalyticsEventTrackerTracker.GenerateAudioFromVoiceNarration();
            Uri uri = null;
            // A blank script passes a null Uri. Otherwise the text goes to a uniquely named file
            // in a temporary "ScriptText" directory, and that file's path is passed as a Uri.
            if (!String.IsNullOrWhiteSpace(ScriptText))
            {
                var generateAudioDirectory = _tempDirectoryStorageManager.CreateDirectory(NeverTranslate("ScriptText"));
                var textFilePath = _uniqueNameCreator.GetUniqueFileName(IO.Path.Combine(generateAudioDirectory, NeverTranslate("Script.txt")));
                _file.WriteAllText(textFilePath, ScriptText);
                uri = new Uri(textFilePath);
            }

            _audiateIntegration.LaunchGenerateAudio(uri);
        }

        private void GenerateScript()
        {
            _editingAnalyticsEventTrackerTracker.GenerateScriptFromVoiceNarration();
            _audiateIntegration.LaunchGenerateScript(false);
        }
        #endregion
    }
}
