using WPFTimeline.Tracks;


namespace WPFTimeline.Media
{
    /// <summary>
    /// Specific interface for pixel time.
    /// </summary>
    public interface IMediaPixelTime
    {
        /// <summary>
        /// Pixel offsets that bound the part of the media currently visible.
        /// </summary>
        double VisibleStartTimePixelOffset { get; }
        double VisibleEndPixelOffset { get; }
    }
}
