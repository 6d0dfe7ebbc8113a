using System;
using WPFCommonFiles;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineScrollOffsetCalculator : ITimelineScrollOffsetCalculator
    {
        /// <summary>
        /// Floating zoom times through the viewport can cause rounding issues in the scroll offset determination, 
        /// resulting in huge steps in offset within a very small zoom time range. Therefore, limit the pixels in 
        /// the buffer to allow limit the number of extra pixels outside of the timeline media in the scollviewer,
        /// for low to high zooms.
        /// </summary>
        private double _previousPixelsPerFrame;
        private double _currentPixelsPerFrame;
        private double _viewportWidth;
        private double _pixelBufferPastLimitingFactor;
        private long _timelineDuration;

        public void SetPreviousPixelsPerFrame(double previousPixels)
        {
            _previousPixelsPerFrame = previousPixels;
        }

        public void SetCurrentPixelsPerFrame(double currentPixels)
        {
            _currentPixelsPerFrame = currentPixels;
        }

        public void SetViewportWidth(double viewportWidth)
        {
            _viewportWidth = viewportWidth;
        }

        public void SetPixelBufferPastLimitingFactor(double pixelBuffer)
        {
            _pixelBufferPastLimitingFactor = pixelBuffer;
        }

        public void SetTimelineDuration(long timelineDuration)
        {
            _timelineDuration = timelineDuration;
        }

        /// <summary>
        /// Works out the new horizontal scroll offset after a zoom so the playhead (thumb) stays in
        /// view; the result is never negative.
        /// </summary>
        public double GetUpdatedOffset(double previousOffset, double newThumbPosition)
        {
            // The center of the viewport must go through the scrolled version of the current time we want to "zoom in" on.
            double zoomRatio = _currentPixelsPerFrame / _previousPixelsPerFrame;
            // Maps the thumb back to its pre-zoom pixel position; for example, thumb 2000 at a 2x
            // zoom with offset 800 gives 1000 - 800 = 200 pixels from the left edge.
            double distanceFromThumbToViewportLeft = (newThumbPosition / zoomRatio) - previousOffset;

            double newOffset = 0;
            if (WasThumbInViewport(_viewportWidth, distanceFromThumbToViewportLeft))
            {
                // Thumb in view before zooming, so discuss zooming around the thumb.
                newOffset = ZoomAroundThumb(newThumbPosition, distanceFromThumbToViewportLeft);
            }
            else
            {
                // Thumb not in view, so zoom to thumb, i.e. set its position to the center of the viewport now.
                newOffset = ZoomToThumbAsCenter(newThumbPosition, _viewportWidth);
            }

            double timelineWidth = _timelineDuration * _currentPixelsPerFrame;
            // Uses the thumb position when it lies past the end of the media, so the clamp never
            // hides the thumb.
            double zoomLimitingMax = Math.Max(newThumbPosition, timelineWidth);

            // Do not show past the end of the timeline media. When zooming in very judiciously around the end of the media, it's possible to have up to ~ 1 pixels
            // unrendered by the media. That's why we have a planned buffer near max zoom (because there are more pixels to plot).
            newOffset = Math.Min(newOffset, zoomLimitingMax - _viewportWidth + _pixelBufferPastLimitingFactor);

            return newOffset > 0 ? newOffset : 0;
        }

        private static bool WasThumbInViewport(double viewportWidth, double distanceFromThumbToViewportLeft)
        {
            // Both edges count as inside the viewport.
            if (distanceFromThumbToViewportLeft >= 0 && distanceFromThumbToViewportLeft <= viewportWidth)
            {
                return true;
            }
            return false;
        }

        private static double ZoomAroundThumb(double newThumbPosition, double distanceFromThumbToViewportLeft)
        {
            // Keeps the thumb the same distance from the left edge: in the example, 2000 - 200
            // gives an offset of 1800.
            double newOffset = newThumbPosition - distanceFromThumbToViewportLeft;
            return newOffset;
        }

        private static double ZoomToThumbAsCenter(double newThumbPosition, double viewportWidth)
        {
            double halfOfViewport = viewportWidth / 2.0;
            double newOffset = newThumbPosition - halfOfViewport;
            return newOffset;
        }
    }
}
