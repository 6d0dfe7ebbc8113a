using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IPixelsPerFrameProvider
    {
        /// <summary>
        /// Editor's current ZoomFactor.
        /// This is the number of Screen Pixels representing 1 frame of video in our internal virtual coordinate system,
        /// regardless of the project's underlying video resolution or project editing rate.
        /// </summary>
        double PixelsPerFrame { get; }

        /// <summary>
        /// Lower bound of the zoom range; SetMinimumPixelsPerFrame moves it.
        /// </summary>
        double PixelsPerFrameMinimum { get; }

        double PixelsPerFrameMaximum { get; }

        /// <summary>
        /// The Editor's PixelsPerFrame translated to 1 second of project time at the project's editing frame rate.
        /// </summary>
        double PixelsPerSecond { get; }

        /// <summary>
        /// While user is actively Zooming in or out of the Editor's Timeline, this will be `true`.
        /// </summary>
        bool IsZooming { get; }

        /// <summary>
        /// Setting this changes PixelsPerFrame while also updating IsZooming, unlike
        /// ForceSetPixelsPerFrame.
        /// </summary>
        double PixelsPerFrameWithIsZoomingUpdate { get; set; }

        /// <summary>
        /// Notification from IPixelsPerFrameProvider that there's been a change to one of its Pixels/Frame properties.
        /// </summary>
        event EventHandler PixelsPerFrameChanged;

        /// <summary>
        /// Changes the lowest zoom the timeline allows, for example when the project length
        /// changes.
        /// </summary>
        void SetMinimumPixelsPerFrame(double minimumPixelsPerFrame);

        /// <summary>
        /// Sets the zoom directly, without the IsZooming update that the property setter performs.
        /// </summary>
        void ForceSetPixelsPerFrame(double pixelsPerFrame);

        /// <summary>
        /// Calculates the number of decimal frames represented by the given number of Screen Pixels.
        /// Based on the Editor's current PixelsPerFrame delta.
        /// </summary>
        /// <param name="pixels">Number of Screen Pixels to convert to "Frames".</param>
        /// <returns>Number of "Frames" as represented in the Editor, at the Timeline's current Zoom level.</returns>
        long PixelsToFrames(double pixels);

        /// <summary>
        /// Calculates the number of Screen Pixels represented by the given number of Frames.
        /// Based on the Editor's current PixelsPerFrame delta.
        /// </summary>
        /// <param name="frames">The whole or decimal number of frames to translate to Screen Pixels.</param>
        /// <returns>Distance in Screen Pixels between the given number of Frames, at the Timeline's current Zoom level.</returns>
        double FramesToPixels(long frames);

        /// <summary>
        /// Calculates the distance in project time between two frames in the Timeline.
        /// </summary>
        /// <param name="pixels">Number of Screen Pixels to convert to "Time".</param>
        /// <returns>Duration in project time.</returns>
        long PixelsToTimeUnits(double pixels);

        /// <summary>
        /// Calculates the number of Screen Pixels representing the span between the given time minus 0 (starting time).
        /// 
        /// Example: Calculates the amount of screen pixels between the given time and the
        ///          start of time.
        ///          
        ///          If the start of the Playhead measures 160px from the beginning of the Track,
        ///          the result would be 160 pixels at the current Timeline zoom level.
        /// 
        /// Call this method to get the distance between the given time and Time 0/Pixel 0.
        /// </summary>
        /// <param name="time">The time to measure the distance from 0.0 to.</param>
        /// <returns>The number of screen pixels between the given time and 0.0 at the Timeline's current Zoom level.</returns>
        double TimeUnitsToPixels(long time);
    }
}
