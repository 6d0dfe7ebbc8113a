using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.Screen;
using Prism.Events;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.RecordingUI;

/// <summary>
/// Shows the windows of a recording: the recording window with the recording's duration, the
/// frame around the recorded region, the large webcam preview (the camera's preview is drawn into
/// it) and the prompts. No countdown window is in the recorder, so none is shown.
/// </summary>
public class RecordingWindowDisplayer : IRecordingWindowDisplayer
{
    private readonly IEventAggregator _eventAggregator;
    private readonly DurationDisplayViewModel _durationDisplayViewModel;
    private readonly CameraPreviewController _cameraPreviewController;
    private RecordingWindow _recordingWindow;
    private RecordingRegionIndicator _recordingRegionIndicator;
    private WebcamPreviewWindow _webcamPreviewWindow;

    public RecordingWindowDisplayer(IEventAggregator eventAggregator, DurationDisplayViewModel durationDisplayViewModel, CameraPreviewController cameraPreviewController)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _durationDisplayViewModel = durationDisplayViewModel ?? throw new ArgumentNullException(nameof(durationDisplayViewModel));
        _cameraPreviewController = cameraPreviewController ?? throw new ArgumentNullException(nameof(cameraPreviewController));
    }

    /// <summary>
    /// The duration counts from here until the window is closed.
    /// </summary>
    public void CreateRecordingWindow(RecorderWindowViewModel vm)
    {
        _recordingWindow = new RecordingWindow(vm, _eventAggregator);
        _recordingWindow.DurationDisplay.DataContext = _durationDisplayViewModel;
        _durationDisplayViewModel.StartTimer();
    }

    public void ShowRecordingWindow(WindowState state)
    {
        _recordingWindow.WindowState = state;
        _recordingWindow.Show();
    }

    public void MinimizeRecordingWindow()
    {
        _recordingWindow.WindowState = WindowState.Minimized;
    }

    public void CreateAndShowRecordingRegionIndicator(Rectangle recordingRectangle)
    {
        _recordingRegionIndicator = new RecordingRegionIndicator { RecordingRectangle = recordingRectangle };
        _recordingRegionIndicator.Show();
    }

    public void CloseRecordingWindow()
    {
        _durationDisplayViewModel.StopTimer();
        _recordingWindow?.RequestClose();
        _recordingWindow = null;
    }

    public void CloseRecordingRegionIndicator()
    {
        _recordingRegionIndicator?.Close();
        _recordingRegionIndicator = null;
    }

    public Task<bool> CreateAndShowCountDownAsync(ScreenViewModel vm)
    {
        throw new NotSupportedException("The recorder has no countdown window.");
    }

    /// <summary>
    /// No countdown window is ever shown, so none is closed.
    /// </summary>
    public void CloseCountDownWindow()
    {
    }

    public DeleteConfirmChoice ConfirmDeleteOnRestartRecording()
    {
        MessageContent messageContent = new(Resources.IDS_RestartRecordingDeleteConfirmation, MessageBoxImage.Question,
            Resources.IDS_Button_Delete, Resources.IDS_Button_Cancel);

        return ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner()) ? DeleteConfirmChoice.Delete : DeleteConfirmChoice.DoNotDelete;
    }

    /// <summary>
    /// The camera's preview is drawn into the window once it is shown, and stopped as it closes,
    /// whoever closes it.
    /// </summary>
    public void ShowWebcamPreviewWindow(CameraViewModel cameraVM, Window owner)
    {
        var previewWindow = new WebcamPreviewWindow(cameraVM, owner);
        _webcamPreviewWindow = previewWindow;
        previewWindow.Closing += (sender, e) =>
        {
            _cameraPreviewController.StopCameraPreview(new WindowInteropHelper(previewWindow).Handle);
            if (_webcamPreviewWindow == previewWindow)
            {
                _webcamPreviewWindow = null;
            }
        };
        previewWindow.Show();
        _cameraPreviewController.ShowCameraPreview(new WindowInteropHelper(previewWindow).Handle);
    }

    public void CloseWebcamPreviewWindow()
    {
        _webcamPreviewWindow?.Close();
    }

    public bool ShowMessageWithChoice(string message, string primaryButtonText, string secondaryButtonText)
    {
        MessageContent messageContent = new(message, MessageBoxImage.Question, primaryButtonText, secondaryButtonText);

        return ReusableDialog.ShowModal(messageContent, Application.Current.GetSafeOwner());
    }

    public void HideRecordingWindow()
    {
        _recordingWindow?.Hide();
    }

    public void ShowRecordingWindow()
    {
        _recordingWindow?.Show();
    }
}
