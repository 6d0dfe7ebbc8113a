using System;
using WPFTimeline.FrameAccessors;

namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// Timeline zoom as pixels per frame, with limits, a zooming flag, a change event and
    /// conversions between pixel distances and frame counts or time units.
    /// </summary>
    public interface IPixelsPerFrameProvider
    {
        double PixelsPerFrame { get; }
        double PixelsPerFrameMinimum { get; } // when zoomed all the way out
        double PixelsPerFrameMaximum { get; } // when zoomed all the way in
        double PixelsPerSecond { get; } // convenience method for recalculating PixelPerFrame without availability of the frame rate

        bool IsZooming { get; }

        /// <summary>
        /// Setting this also updates IsZooming, unlike ForceSetPixelsPerFrame.
        /// </summary>
        double PixelsPerFrameWithIsZoomingUpdate { get; set; }

        event EventHandler PixelsPerFrameChanged;

        void SetMinimumPixelsPerFrame(double minimumPixelsPerFrame);
        void ForceSetPixelsPerFrame(double pixelsPerFrame);

        /// <summary>
        /// Returns long, so fractional frames are lost.
        /// </summary>
        long PixelsToFrames(double pixels);
        double FramesToPixels(long frames);
        long PixelsToTimeUnits(double pixels);
        double TimeUnitsToPixels(long time);
    }
}
