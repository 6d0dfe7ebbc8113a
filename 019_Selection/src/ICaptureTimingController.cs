using CodeGeneration;

namespace Selection;

/// <summary>
/// Defines a controller interface for proper capture timing.
/// </summary>
[GenerateInterop(GenerateWrappers.Controller, StringType.Unicode)]
public interface ICaptureTimingController
{
    /// <summary>
    /// Record the time it takes for the selection window to appear after screen capturing has started.
    /// </summary>
    /// <param name="timeInMs">Milliseconds since screen capturing has started.</param>
    void CaptureWindowShown(int timeInMs);

    /// <summary>
    /// Indicate the name of an event in which capture timing should be paused.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    void BeginCaptureEvent(string eventName);

    /// <summary>
    /// Indicate the name of an event for which capture timing should be resumed.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    void EndCaptureEvent(string eventName);
}
