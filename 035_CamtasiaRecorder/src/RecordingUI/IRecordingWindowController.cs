using CamtasiaRecorder.Screen;
using System.Threading.Tasks;

namespace CamtasiaRecorder.RecordingUI;

/// <summary>
/// Recording window controller interface
/// </summary>
public interface IRecordingWindowController
{
    /// <summary>
    /// Starts recording
    /// </summary>
    /// <param name="vm">View model</param>
    Task StartRecordingAsync(RecorderWindowViewModel vm);

    /// <summary>
    /// Stops recording
    /// </summary>
    void StopRecording();

    /// <summary>
    /// Shows countdown window if necessary
    /// If there is no countdown, return immediately.
    /// </summary>
    /// <param name="vm">Screen view model</param>
    /// <returns>Whether recording is allowed or not</returns>
    Task<bool> ShowCountDownIfRequiredAsync(ScreenViewModel vm);

    /// <summary>
    /// Minimizes the recodring window if it should be minimized when recording started.
    /// </summary>
    void MinimizeRecordingWindowIfRequired();
}
