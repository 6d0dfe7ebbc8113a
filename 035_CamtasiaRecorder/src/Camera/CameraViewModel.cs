using System;
using System.Collections.ObjectModel;
using System.Linq;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Commands;
using Prism.Mvvm;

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
        private bool _recordCamera;
        private bool _isShowingLargeWebcamPreview;

        public CameraViewModel(IRecorder recorder, IRecorderConfig recorderConfig, IRecorderCommands recorderCommands, RecorderState recorderState, SDKErrorHandler sdkErrorHandler)
        {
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
                SetProperty(ref _recordCamera, value && Cameras.Any());
                _cameraConfig.RecordCamera = value;
                _recorder.SetCaptureCamera(_recordCamera);
            }
        }

        public bool IsShowingLargeWebcamPreview
        {
            get => _isShowingLargeWebcamPreview;
            set => SetProperty(ref _isShowingLargeWebcamPreview, value);
        }

        /// <summary>
        /// Picks the saved camera by id, else the first one found.
        /// </summary>
        public void Initialize()
        {
            foreach (var (id, name) in _recorder.LoadCameraDevices())
            {
                Cameras.Add(new CameraDeviceViewModel(name, id));
            }

            SelectCamera(Cameras.FirstOrDefault(c => c.DeviceId == _cameraConfig.SelectedCameraId) ?? Cameras.FirstOrDefault());
            RecordCamera = _cameraConfig.RecordCamera;

            Func<bool> notRecording = () => !RecorderState.InRecording;
            _recorderCommands.EnableWebcamCommand.RegisterCommand(new DelegateCommand(() => RecordCamera = true, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.DisableWebcamCommand.RegisterCommand(new DelegateCommand(() => RecordCamera = false, notRecording).ObservesProperty(() => RecorderState.InRecording));
            _recorderCommands.SelectWebcamCommand.RegisterCommand(new DelegateCommand<int?>(index => SelectCamera(Cameras[index.Value]),
                index => index >= 0 && index < Cameras.Count && notRecording()).ObservesProperty(() => RecorderState.InRecording));
        }

        private void SelectCamera(CameraDeviceViewModel camera)
        {
            if (camera == null)
            {
                return;
            }

            foreach (var other in Cameras)
            {
                other.IsSelected = other == camera;
            }

            _cameraConfig.SelectedCameraId = camera.DeviceId;
            _cameraConfig.SelectedCameraName = camera.DisplayName;
            _sdkErrorHandler.HandleWebcamError(_recorder.ChangeCameraDeviceTo(camera.DisplayName));
        }
    }
}
