/*
 * Presents the recorder's microphones for binding: it wraps each device name reported by the
 * recorder in a MicrophoneDeviceViewModel, tracks which one is selected, and mirrors the
 * record-microphone flag and the chosen device name into the microphone configuration. Turning the
 * microphone on or off goes through TurnOnMicrophone and TurnOffMicrophone, which switch the
 * recorder's device, refresh the volume range and toggle capture. Both are reached from the toggle
 * command, from device selection and from the shared mute, unmute and select commands registered
 * in the constructor. Initialize must run after construction to fill the device list and apply the
 * saved settings. Volume updates from the recorder arrive through events that Dispose
 * unsubscribes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.AudioMeter;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Commands;
using Prism.Events;

namespace CamtasiaRecorder.Microphone
{    
    public class MicrophoneViewModel : AudioVolumeViewModel, IDisposable
    {
        public RecorderState RecorderState { get; }

        private readonly IRecorder _recorder;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IRecorderCommands _recorderCommands;
        private readonly IEventAggregator _eventAggregator;
        private readonly MicrophoneConfig _microphoneConfig;
        
        private bool _RecorderMicrophoneAudio;
        private int _maxVolumeLevel;
        private int _currentVolumeLevel;
        private MicrophoneDeviceViewModel _selectedAudioDevice;
        private readonly ObservableCollection<MicrophoneDeviceViewModel> _audioDevices = new ObservableCollection<MicrophoneDeviceViewModel>();
        private ICommand _selectAudioDeviceCommand;
        private ICommand _toggleMicrophoneCommand;

        public MicrophoneViewModel(IRecorder recorder, IRecorderDialogDisplayer recorderDialogDisplayer,
            IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState, IEventAggregator eventAggregator)
        {
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));

            if (recorderConfig == null)
                throw new ArgumentNullException(nameof(recorderConfig));
            _microphoneConfig = recorderConfig.MicrophoneConfig;

            // These handlers stay attached until Dispose removes them.
            this._recorder.MicrophoneVolumeUpdated += this.OnVolumeUpdated;
            this._recorder.MicPrimaryVolumeChanged += this.OnPrimaryVolumeUpdated;
            // The delegate commands are added to the recorder's shared mute, unmute and select
            // commands. Unmute and select are enabled only while at least one device is listed and
            // no recording is in progress; mute is enabled only while not recording.
            _recorderCommands.UnmuteDeviceAudioCommand.RegisterCommand(new DelegateCommand(TurnOnMicrophone,
                    CanTurnOnAudioDevice)
                .ObservesProperty(() => AudioDevices)
                .ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.MuteDeviceAudioCommand.RegisterCommand(new DelegateCommand(TurnOffMicrophone,
                    () => !RecorderState.InRecording)
                .ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.SelectDeviceAudioCommand.RegisterCommand(new DelegateCommand<int?>(SelectMicrophoneIndex,
                    CanSelectMicrophoneIndex)
                .ObservesProperty(() => AudioDevices)
                .ObservesProperty(() => RecorderState.InRecording));
        }

        private bool CanTurnOnAudioDevice()
        {
            return AudioDevices.Any() && !RecorderState.InRecording;
        }

        private bool CanSelectMicrophoneIndex(int? index)
        {
            // Example: with three devices and no recording, index 2 is allowed and index 3 is
            // rejected; a null index is always rejected.
            return index.HasValue && index.Value < AudioDevices.Count && !RecorderState.InRecording;
        }

        private void SelectMicrophoneIndex(int? index)
        {
            // Null is ignored. A non-null index selects the device at that position as if it had
            // been chosen from the list, so it may also turn the microphone on.
            if(index.HasValue)
                SelectAudioDevice(AudioDevices[index.Value]);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path does work: the two recorder event handlers are detached so the
        /// recorder stops calling into this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._recorder.MicrophoneVolumeUpdated -= this.OnVolumeUpdated;
                this._recorder.MicPrimaryVolumeChanged -= this.OnPrimaryVolumeUpdated;
            }
        }

        private void OnVolumeUpdated(object sender, VolumeUpdatedArgs e)
        {
            Volume = e.Volume;
        }

        private void OnPrimaryVolumeUpdated(object sender, EventArgs e)
        {
            // The level is read from the recorder rather than from the event args, and assigning
            // it goes through the CurrentVolumeLevel setter.
            CurrentVolumeLevel = _recorder.CurrentVolumeLevel();
        }

        public void Initialize()
        {
            LoadAudioDevices();
            // With no devices the saved setting is overridden to false, which also writes false
            // back to the configuration through the property setter.
            RecordMicrophoneAudio = AudioDevices.Any() ? _microphoneConfig.RecordMicrophone : false;
            InitializeSelectedAudioDevice();

            // The accessibility check runs first and on every call, so an inaccessible microphone
            // forces the flag and recorder capture off even when recording was not requested.
            if(CheckMicrophoneAccessibitliy() && RecordMicrophoneAudio)
                TurnOnMicrophone();
            else
                TurnOffMicrophone();
        }

        private void InitializeSelectedAudioDevice()
        {
            if (AudioDevices.Any())
            {
                // Example: a saved name "USB" with devices "A" and "B" matches nothing, so "A" is
                // selected, and the setter then stores "A" as the saved name.
                var devices = AudioDevices.Where(device => device.DisplayName == _microphoneConfig.SelectedMicrophoneName);
                SelectedAudioDevice = devices.Any() ? devices.First() : AudioDevices.First();
            }
            else
                SelectedAudioDevice = null;
        }

        public bool RecordMicrophoneAudio
        {
            get => _RecorderMicrophoneAudio;
            set
            {
                // The configuration write and the RecordingStreamChanged event happen on every
                // assignment, even when the value does not change.
                SetProperty(ref _RecorderMicrophoneAudio, value);
                _microphoneConfig.RecordMicrophone = RecordMicrophoneAudio;
                _eventAggregator.GetEvent<RecordingStreamChanged>().Publish();
            }
        }

        public int MaxVolumeLevel
        {
            set => SetProperty(ref _maxVolumeLevel, value);
            get => _maxVolumeLevel;
        }

        public int CurrentVolumeLevel
        {
            set
            {
                // The recorder is told about the level only when it differs from the cached one,
                // so assigning the same value again does not call SetCurrentVolumeLevel.
                if (SetProperty(ref _currentVolumeLevel, value))
                    _recorder.SetCurrentVolumeLevel(CurrentVolumeLevel);
            }
            get => _currentVolumeLevel;
        }

        public MicrophoneDeviceViewModel SelectedAudioDevice
        {
            get => _selectedAudioDevice;
            set
            {
                if (SetProperty(ref _selectedAudioDevice, value))
                {
                    // Leaves exactly one device flagged IsSelected, or none when the selection is
                    // null.
                    foreach (MicrophoneDeviceViewModel device in AudioDevices)
                        device.IsSelected = device == _selectedAudioDevice;

                    // A null selection leaves the last saved name in the configuration.
                    if (SelectedAudioDevice != null)
                        _microphoneConfig.SelectedMicrophoneName = SelectedAudioDevice.DisplayName;
                }
            }
        }

        public ObservableCollection<MicrophoneDeviceViewModel> AudioDevices => _audioDevices;

        private void LoadAudioDevices()
        {
            var audioDevices = _recorder.LoadAudioDevices();
            // The collection is rebuilt in place rather than replaced, so bindings to AudioDevices
            // keep the same instance.
            _audioDevices.Clear();
            foreach (var device in audioDevices)
            {
                _audioDevices.Add(new MicrophoneDeviceViewModel(device));
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand SelectAudioDeviceCommand => _selectAudioDeviceCommand ?? (_selectAudioDeviceCommand = new DelegateCommand<MicrophoneDeviceViewModel>(SelectAudioDevice));

        private void SelectAudioDevice(MicrophoneDeviceViewModel audioDevice)
        {
            SelectedAudioDevice = audioDevice;
            // When the microphone is off, choosing a device turns it on, which also switches to
            // that device. When it is on, or the choice is null, only the device is switched.
            if(!RecordMicrophoneAudio && SelectedAudioDevice != null)
                TurnOnMicrophone();
            else
                ChangeAudioDevice(audioDevice);
        }

        private bool ChangeAudioDevice(MicrophoneDeviceViewModel audioDevice)
        {
            // A null device skips the accessibility check, so detaching the device during
            // TurnOffMicrophone cannot show the error dialog.
            if(audioDevice != null && !CheckMicrophoneAccessibitliy())
            {
                _recorderDialogDisplayer.ShowMessage(string.Format(Resources.IDS_Error_CannotAccessMicrophone, RecorderDefines.RecorderName), MessageBoxImage.Error);
                return false;
            }

            // After switching, the volume range and level are read back so the bound values match
            // the new device.
            _recorder.ChangeAudioDeviceTo(audioDevice?.DisplayName);
            MaxVolumeLevel = _recorder.MaxVolumeLevel();
            CurrentVolumeLevel = _recorder.CurrentVolumeLevel();
            return true;
        }

        /// <summary>
        /// Enabled only while at least one device is listed.
        /// </summary>
        public ICommand ToggleRecordMicrophoneCommand => _toggleMicrophoneCommand ?? (_toggleMicrophoneCommand = new DelegateCommand(ToggleMicrophone, () => AudioDevices.Any())
            .ObservesProperty(() => AudioDevices));

        private void ToggleMicrophone()
        {
            if(RecordMicrophoneAudio)
                TurnOffMicrophone();
            else
                TurnOnMicrophone();
        }

        private void TurnOnMicrophone()
        {
            // The flag is set before the device is switched. If switching fails, TurnOffMicrophone
            // resets it and releases the device, so a failed attempt leaves the microphone off.
            RecordMicrophoneAudio = true;
            if(!ChangeAudioDevice(SelectedAudioDevice))
            {
                TurnOffMicrophone();
                return;
            }
            // Capture is enabled only after the device switch has succeeded.
            _recorder.SetCaptureMicrophone(RecordMicrophoneAudio);
        }

        private void TurnOffMicrophone()
        {
            // The monitors are destroyed first, then the recorder's device is cleared with a null
            // name, and capture is disabled last.
            RecordMicrophoneAudio = false;
            _recorder.DestroyMicMonitors();
            ChangeAudioDevice(null);
            _recorder.SetCaptureMicrophone(false);
        }

        private bool CheckMicrophoneAccessibitliy()
        {
            // On failure the state is forced off here, so callers only need to check the return
            // value.
            if(!_recorder.CanAccessMicrophone())
            {
                RecordMicrophoneAudio = false;
                _recorder.SetCaptureMicrophone(false);
                return false;
            }

            return true;
        }
    }
}
