using System;
using System.Drawing;
using System.Windows.Input;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Screen capture: whether the screen is recorded, the area or window, the frame rate and the
    /// encoder. The recorded area is framed on the screen by the region selection window, which
    /// the recorder window shows and hides on this view model's events.
    /// </summary>
    public class ScreenViewModel : BindableBase
    {
        private readonly IRecorder _recorder;
        private readonly IRecorderCommands _recorderCommands;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IRegionCustomSelector _regionCustomSelector;
        private readonly ScreenConfig _screenConfig;
        private bool _recordScreen;
        private ICommand _selectRegionCommand;
        private ICommand _selectWindowCommand;

        public ScreenViewModel(IRecorder recorder, IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState,
            IEventAggregator eventAggregator, IRecorderDialogDisplayer recorderDialogDisplayer, IRegionCustomSelector regionCustomSelector)
        {
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));
            _screenConfig = (recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig))).ScreenConfig;
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _regionCustomSelector = regionCustomSelector ?? throw new ArgumentNullException(nameof(regionCustomSelector));
        }

        public RecorderState RecorderState { get; }

        /// <summary>
        /// Saved to the screen config and handed to the recorder on every change; the recorded
        /// area's frame is shown while the screen is recorded.
        /// </summary>
        public bool RecordScreen
        {
            get => _recordScreen;
            set
            {
                SetProperty(ref _recordScreen, value);
                _screenConfig.RecordScreen = value;
                _recorder.SetCaptureScreen(value);
                if (value)
                {
                    _eventAggregator.GetEvent<ShowRegionSelectorEvent>().Publish();
                }
                else
                {
                    _eventAggregator.GetEvent<HideRegionSelectorEvent>().Publish();
                }
            }
        }

        /// <summary>
        /// The user draws or picks a region on the screen; the recorder window steps aside while
        /// the selection runs.
        /// </summary>
        public ICommand SelectRegionCommand => _selectRegionCommand ??= new DelegateCommand(SelectRegion, () => !RecorderState.InRecording)
            .ObservesProperty(() => RecorderState.InRecording);

        /// <summary>
        /// The user picks a window to record from the window picker.
        /// </summary>
        public ICommand SelectWindowCommand => _selectWindowCommand ??= new DelegateCommand(SelectWindow, () => !RecorderState.InRecording)
            .ObservesProperty(() => RecorderState.InRecording);

        private async void SelectRegion()
        {
            _eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Publish(true);
            var result = await _regionCustomSelector.GetSelectionAsync();
            if (result.IsSelected)
            {
                SetCaptureRect(result.SelectedRegion);
            }

            _eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Publish(false);
        }

        /// <summary>
        /// A cancelled picker changes nothing; a chosen window is recorded instead of the area,
        /// so the area's frame is hidden.
        /// </summary>
        private void SelectWindow()
        {
            var window = _recorderDialogDisplayer.ShowWindowPickerDialog();
            if (window == null)
            {
                return;
            }

            _recorder.SetCaptureWindow(window);
            _eventAggregator.GetEvent<HideRegionSelectorEvent>().Publish();
        }

        private void SetCaptureRect(Rectangle captureRect)
        {
            _screenConfig.CaptureRect = captureRect;
            _recorder.SetRecordingRect(captureRect);
            _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Publish(captureRect);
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
