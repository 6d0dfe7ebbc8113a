using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Screen;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI;

/// <summary>
/// Recording window displayer interface.
/// </summary>
public interface IRecordingWindowDisplayer
{
    // Recording window

    /// <summary>
    /// Creates recording window.
    /// </summary>
    /// <param name="vm">View model</param>
    void CreateRecordingWindow(RecorderWindowViewModel vm);

    /// <summary>
    /// Shows recording window.
    /// </summary>
    /// <param name="state">Window state</param>
    void ShowRecordingWindow(WindowState state);

    /// <summary>
    /// Minimizes the recording window.
    /// </summary>
    void MinimizeRecordingWindow();

    /// <summary>
    /// Creates recording region indicator.
    /// </summary>
    /// <param name="recordingRectangle">Rectangle showing which region being recorded</param>
    void CreateAndShowRecordingRegionIndicator(Rectangle recordingRectangle);

    /// <summary>
    /// Closes recording window.
    /// </summary>
    void CloseRecordingWindow();

    /// <summary>
    /// Closes recording region indicator.
    /// </summary>
    void CloseRecordingRegionIndicator();

    // Countdown window

    /// <summary>
    /// Shows countdown window.
    /// </summary>
    /// <param name="vm">Screen view model</param>
    Task<bool> CreateAndShowCountDownAsync(ScreenViewModel vm);

    /// <summary>
    /// Closes countodwn window.
    /// </summary>
    void CloseCountDownWindow();

    /// <summary>
    /// Shows a confirm dialog letting user choose whether to delete recording according to recording mode.
    /// </summary>
    DeleteConfirmChoice ConfirmDeleteOnRestartRecording();

    // Webcam preview

    /// <summary>
    /// Shows webcam preview window.
    /// </summary>
    /// <param name="cameraVM">Camera view model</param>
    void ShowWebcamPreviewWindow(CameraViewModel cameraVM, Window owner);

    /// <summary>
    /// Closes webcam preview window.
    /// </summary>
    void CloseWebcamPreviewWindow();

    /// <summary>
    /// Shows confirm dialog and let user choose message.
    /// </summary>
    /// <param name="message">Message showing in dialog</param>
    /// <param name="primaryButtonText">Primary button text</param>
    /// <param name="secondaryButtonText">Secondary button text</param>
    /// <returns>Whether primary button is clicked</returns>
    bool ShowMessageWithChoice(string message, string primaryButtonText, string secondaryButtonText);

    /// <summary>
    /// Hides the recording window.
    /// </summary>
    void HideRecordingWindow();

    /// <summary>
    /// Shows the recording window.
    /// </summary>
    void ShowRecordingWindow();
}
