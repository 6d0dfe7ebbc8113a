/*
 * Read-only edit rate, frame rate and per-frame duration, with a nullable FrameRateChanged event.
 */
using System;

namespace WPFCommonFiles.ProjectEditRate;

public interface IProjectRatesProvider
{
    long EditRate { get; }
    int FrameRate { get; }
    long DurationPerFrame { get; }
    event EventHandler<FrameRateChangedEventArgs>? FrameRateChanged;
}
