/*
 * Contract for computing a new horizontal scroll offset; ZoomOnPlayheadBehaviorLogic calls the
 * setters for zoom levels, duration and viewport before each GetUpdatedOffset.
 */
namespace WPFTimeline.AttachedBehaviors
{
    public interface ITimelineScrollOffsetCalculator
    {
        double GetUpdatedOffset(double previousOffset, double newThumbPosition);
        void SetCurrentPixelsPerFrame(double currentPixels);
        void SetPixelBufferPastLimitingFactor(double pixelBuffer);
        void SetPreviousPixelsPerFrame(double previousPixels);
        void SetTimelineDuration(long timelineDuration);
        void SetViewportWidth(double viewportWidth);
    }
}
