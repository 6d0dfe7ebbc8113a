using System.Diagnostics;

namespace Selection;

/// <summary>
/// Times screen capturing: the time from its start until the selection window is shown, less the
/// paused spans, goes to the client end's controller.
/// </summary>
public class CaptureTiming : ICaptureTiming
{
    static readonly Stopwatch Stopwatch = new();

    /// <summary>
    /// Gets or sets the client end that receives the timings; none are sent while it is null.
    /// </summary>
    public static ICaptureTimingController Controller { get; set; }

    public void StartTiming() => Stopwatch.Restart();

    public void PauseTiming() => Stopwatch.Stop();

    public void ResumeTiming() => Stopwatch.Start();

    /// <summary>
    /// Reports the milliseconds since capturing started to the controller.
    /// </summary>
    public static void FireCaptureWindowShown() => Controller?.CaptureWindowShown((int)Stopwatch.ElapsedMilliseconds);
}
