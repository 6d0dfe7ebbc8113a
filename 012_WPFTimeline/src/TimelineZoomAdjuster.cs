/*
 * Steps a timeline's pixels-per-frame zoom level up or down on a curved scale and writes the
 * result back to the shared provider. ZoomIn and ZoomOut both route through
 * IncrementPixelsPerFrame, which works in fifth-root space.
 */
using System;
using Routines.Utils;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;

namespace WPFTimeline
{
    public class TimelineZoomAdjuster : ITimelineZoomAdjuster
    {
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

        public TimelineZoomAdjuster(IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException("pixelsPerFrameProvider");
        }

        public void ZoomIn()
        {
            IncrementPixelsPerFrame(IncrementDirection.Add);
        }

        public void ZoomOut()
        {
            IncrementPixelsPerFrame(IncrementDirection.Subtract);
        }

        #region TimelineZoomAdjuster Members

        public enum IncrementDirection
        {
            Add,
            Subtract
        }

        public void IncrementPixelsPerFrame(IncrementDirection direction, double zoomFraction = 10)
        {
            // The range and the current offset above the minimum are taken to the fifth root, and
            // one step is the root range divided by zoomFraction: with minimum 0, maximum 32 and
            // current 1, the root range is 2 and the step 0.2, so adding gives 1.2^5 ≈ 2.49 and
            // subtracting gives 0.8^5 ≈ 0.33.
            var range = Math.Pow(_pixelsPerFrameProvider.PixelsPerFrameMaximum - _pixelsPerFrameProvider.PixelsPerFrameMinimum, 1.0 / 5);

            var pixelsPerFrame = Math.Pow(_pixelsPerFrameProvider.PixelsPerFrame - _pixelsPerFrameProvider.PixelsPerFrameMinimum, 1.0 / 5);

            var increment = range / zoomFraction;


            double newPixelsPerFrame;
            if (direction == IncrementDirection.Add)
            {
                newPixelsPerFrame = Math.Pow(pixelsPerFrame + increment, 5) + _pixelsPerFrameProvider.PixelsPerFrameMinimum;
            }
            else
            {
                newPixelsPerFrame = Math.Pow(pixelsPerFrame - increment, 5) + _pixelsPerFrameProvider.PixelsPerFrameMinimum;
            }

            // Subtracting past zero makes the fifth power negative, so the result is passed to
            // Clamp with the provider's minimum and maximum.
            _pixelsPerFrameProvider.PixelsPerFrameWithIsZoomingUpdate = newPixelsPerFrame.Clamp(_pixelsPerFrameProvider.PixelsPerFrameMinimum, _pixelsPerFrameProvider.PixelsPerFrameMaximum);
        }

        #endregion
    }
}
