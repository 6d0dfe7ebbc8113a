/*
 * Lists the cameras the recorder reports, keeps one of them selected, and turns camera capture on
 * or off, saving both choices to the camera config. Initialize must run after construction. It
 * loads the devices, restores the saved selection and capture setting, and registers the enable,
 * disable and select-by-index handlers with the recorder's shared commands. Those handlers and the
 * selection command cannot execute while RecorderState reports recording. The preview flag opens
 * and closes a separate window next to the main window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.RecordingUI;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.Wrappers;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// Camera capture: the cameras found, the one selected and whether it is recorded.
    /// </summary>
    public class CameraViewModel : BindableBase
    {
        private readonly IRecorder _recorder;
        private readonly IRecorderCommands _recorderCommands;
        private readonly CameraConfig _cameraConfig;
        private readonly SDKErrorHandler _sdkErrorHandler;
        private readonly IRecordingWindowDisplayer _recordingWindowDisplayer;
        private readonly IApplicationMainWindowWrapper _mainWindowWrapper;
        private bool _recordCamera;
        private bool _isShowingLargeWebcamPreview;
        private ICommand _selectCameraCommand;

        public CameraViewModel(IRecorder recorder, IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState, SDKErrorHandler sdkErrorHandler,
            IRecordingWindowDisplayer recordingWindowDisplayer, IApplicationMainWindowWrapper mainWindowWrapper)
        {
            // Every dependency is required, and a null one throws during construction. Only the
            // CameraConfig part of the recorder config is kept.
            _recordingWindowDisplayer = recordingWindowDisplayer ?? throw new ArgumentNullException(nameof(recordingWindowDisplayer));
            _mainWindowWrapper = mainWindowWrapper ?? throw new ArgumentNullException(nameof(mainWindowWrapper));
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));
            _sdkErrorHandler = sdkErrorHandler ?? throw new ArgumentNullException(nameof(sdkErrorHandler));
            _cameraConfig = (recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig))).CameraConfig;
        }

        public RecorderState RecorderState { get; }

        public ObservableCollection<CameraDeviceViewModel> Cameras { get; } = new ObservableCollection<CameraDeviceViewModel>();

        /// <summary>
        /// Without a camera nothing is recorded, whatever the setting says.
        /// </summary>
        public bool RecordCamera
        {
            get => _recordCamera;
            set
            {
                // For example, with no cameras, setting true stores false here while the config
                // keeps true, so the choice returns once a camera exists.
                SetProperty(ref _recordCamera, value && Cameras.Any());
                // These lines run even when SetProperty reports no change, so the config and the
                // recorder are updated on every set.
                _cameraConfig.RecordCamera = value;
                _recorder.SetCaptureCamera(_recordCamera);
            }
        }

        /// <summary>
        /// Opens the large webcam preview beside the recorder window, or closes it; the preview
        /// window clears this when it closes.
        /// </summary>
        public bool IsShowingLargeWebcamPreview
        {
            get => _isShowingLargeWebcamPreview;
            set
            {
                // Only a real change does anything, so setting the same value twice does not open
                // a second window.
                if (!SetProperty(ref _isShowingLargeWebcamPreview, value))
                {
                    return;
                }

                if (value)
                {
                    _recordingWindowDisplayer.ShowWebcamPreviewWindow(this, _mainWindowWrapper.Window);
                }
                else
                {
                    _recordingWindowDisplayer.CloseWebcamPreviewWindow();
                }
            }
        }

        /// <summary>
        /// Picks a camera from the panel's list; like the command line's choice, not while recording.
        /// </summary>
        public ICommand SelectCameraCommand => _selectCameraCommand ??= new DelegateCommand<CameraDeviceViewModel>(SelectCamera, camera => !RecorderState.InRecording)
            .ObservesProperty(() => RecorderState.InRecording);

        /// <summary>
        /// Picks the saved camera by id, else the first one found.
        /// </summary>
        public void Initialize()
        {
            // Each call appends the found devices again and registers the handlers again.
            foreach (var (id, name) in _recorder.LoadCameraDevices())
            {
                // The constructor takes the name first and the id second.
                Cameras.Add(new CameraDeviceViewModel(name, id));
            }

            // The cameras must be loaded before this line and before RecordCamera, whose setter
            // checks that the list is not empty. With no cameras, both fallbacks give null and
            // SelectCamera returns at once.
            SelectCamera(Cameras.FirstOrDefault(c => c.DeviceId == _cameraConfig.SelectedCameraId) ?? Cameras.FirstOrDefault());
            RecordCamera = _cameraConfig.RecordCamera;

            Func<bool> notRecording = () => !RecorderState.InRecording;
            // ObservesProperty makes each handler recheck whether it can run whenever
            // RecorderState.InRecording changes.
            _recorderCommands.EnableWebcamCommand.RegisterCommand(new DelegateCommand(() => RecordCamera = true, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.DisableWebcamCommand.RegisterCommand(new DelegateCommand(() => RecordCamera = false, notRecording).ObservesProperty(() => RecorderState.InRecording));
            // A null index fails the range check, because comparing null with a number is false,
            // so Value is read only for a valid index.
            _recorderCommands.SelectWebcamCommand.RegisterCommand(new DelegateCommand<int?>(index => SelectCamera(Cameras[index.Value]),
                index => index >= 0 && index < Cameras.Count && notRecording()).ObservesProperty(() => RecorderState.InRecording));
        }

        private void SelectCamera(CameraDeviceViewModel camera)
        {
            // A null camera, as when no cameras were found, changes nothing.
            if (camera == null)
            {
                return;
            }

            foreach (var other in Cameras)
            {
                // Marks this camera and clears every other one in the list.
                other.IsSelected = other == camera;
            }

            _cameraConfig.SelectedCameraId = camera.DeviceId;
            _cameraConfig.SelectedCameraName = camera.DisplayName;
            // The device is switched by display name, not by id, and the result goes to the error
            // handler.
            _sdkErrorHandler.HandleWebcamError(_recorder.ChangeCameraDeviceTo(camera.DisplayName));
        }
    }
}
