using System;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Commands;
using Prism.Mvvm;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Screen capture: whether the screen is recorded, the area, the frame rate and the encoder.
    /// </summary>
    public class ScreenViewModel : BindableBase
    {
        private readonly IRecorder _recorder;
        private readonly IRecorderCommands _recorderCommands;
        private readonly ScreenConfig _screenConfig;
        private bool _recordScreen;

        public ScreenViewModel(IRecorder recorder, IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState)
        {
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));
            _screenConfig = (recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig))).ScreenConfig;
        }

        public RecorderState RecorderState { get; }

        /// <summary>
        /// Saved to the screen config and handed to the recorder on every change.
        /// </summary>
        public bool RecordScreen
        {
            get => _recordScreen;
            set
            {
                SetProperty(ref _recordScreen, value);
                _screenConfig.RecordScreen = value;
                _recorder.SetCaptureScreen(value);
            }
        }

        public void Initialize()
        {
            RecordScreen = _screenConfig.RecordScreen;
            if (!_screenConfig.CaptureRect.IsEmpty)
            {
                _recorder.SetRecordingRect(_screenConfig.CaptureRect);
            }

            Func<bool> notRecording = () => !RecorderState.InRecording;
            _recorderCommands.EnableScreenRecordingCommand.RegisterCommand(new DelegateCommand(() => RecordScreen = true, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.DisableScreenRecordingCommand.RegisterCommand(new DelegateCommand(() => RecordScreen = false, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.SetScreenFrameRateCommand.RegisterCommand(new DelegateCommand<int?>(rate => _recorder.SetScreenMaxFrameRate(rate.Value), rate => rate > 0 && notRecording()).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.SetRecordToH264Command.RegisterCommand(new DelegateCommand(() => _recorder.SetScreenEncoder(ScreenEncoderMode.H264CompressedViaMF), notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.SetRecordToTSC2Command.RegisterCommand(new DelegateCommand(() => _recorder.SetScreenEncoder(ScreenEncoderMode.TSC2), notRecording).ObservesProperty(() => RecorderState.InRecording));
        }
    }
}
