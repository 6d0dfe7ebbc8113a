/*
 * Contract for a component that opens a media file, seeks to a time in seconds, reports its
 * duration and publishes decoded frames as events.
 */
using ObsaDex.Luma.CSRenderLib.EventArguments;

namespace ObsaDex.Luma.CSRenderLib.Interfaces;

public interface IFrameGrabberManager
{
    event EventHandler<ReceivedVideoFrameEventArgs>? ReceivedVideoFrameMessage;

    /// <summary>
    /// Returns false when the underlying service could not be created.
    /// </summary>
    bool InitServiceWithFileName(string srcFileName, double frameRate, int maxPreviewSize);

    bool SeekToTime(double seekTimeInSeconds);
    double GetDurationInSeconds();
    void Stop();
}
