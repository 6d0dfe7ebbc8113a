/*
 * Keeps the system-audio capture choice in step across the bound property, the saved recorder
 * config and the live recorder, and exposes mute and unmute commands for it. Initialize must run
 * once after construction: it loads the saved choice and registers the commands.
 */
using System;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Commands;
using Prism.Mvvm;

namespace CamtasiaRecorder.SystemAudio
{
    /// <summary>
    /// Whether the system audio is recorded, kept in the recorder config.
    /// </summary>
    public class SystemAudioViewModel : BindableBase
    {
        private readonly IRecorder _recorder;
        private readonly IRecorderConfig _recorderConfig;
        private readonly IRecorderCommands _recorderCommands;
        private bool _recordSystemAudio;

        public SystemAudioViewModel(IRecorder recorder, IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState)
        {
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderConfig = recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));
        }

        public RecorderState RecorderState { get; }

        public bool RecordSystemAudio
        {
            get => _recordSystemAudio;
            set
            {
                // SetProperty notifies only on a real change, but the config and the recorder
                // below are written on every assignment, even when the value is the same.
                SetProperty(ref _recordSystemAudio, value);
                _recorderConfig.RecordSystemAudio = value;
                _recorder.SetCaptureSystemAudio(value);
            }
        }

        public void Initialize()
        {
            // Going through the setter pushes the saved value to the recorder as well.
            RecordSystemAudio = _recorderConfig.RecordSystemAudio;

            // Shared by both commands, so they can run only while not recording; ObservesProperty
            // checks this again whenever InRecording raises a change notification.
            Func<bool> notRecording = () => !RecorderState.InRecording;
            _recorderCommands.UnmuteSystemAudioCommand.RegisterCommand(new DelegateCommand(() => RecordSystemAudio = true, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.MuteSystemAudioCommand.RegisterCommand(new DelegateCommand(() => RecordSystemAudio = false, notRecording).ObservesProperty(() => RecorderState.InRecording));
        }
    }
}
