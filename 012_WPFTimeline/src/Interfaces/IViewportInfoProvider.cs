using System;
using System.Windows.Input;

namespace WPFTimeline.Interfaces {
    /// <summary>
    /// Defines a provider of viewport data for the virtualization logic
    /// </summary>
    public interface IViewportInfoProvider {
        /// <summary>
        /// The left-most pixel displayed in the timeline
        /// </summary>
        long ViewportStartPixel { get; }

        /// <summary>
        /// The right-most pixel displayed in the timeline
        /// </summary>
        long ViewportEndPixel { get; }

        /// <summary>
        /// The left-most frame displayed in the timeline
        /// </summary>
        long ViewportStartFrame { get; }

        /// <summary>
        /// The right-most frame displayed in the timeline
        /// </summary>
        long ViewportEndFrame { get; }

        /// <summary>
        /// The total count of frames displayed in the timeline
        /// </summary>
        long ViewportTotalFrames { get; }

        /// <summary>
        /// An additional space to virtualize outside of the viewport, to avoid empty spaces when panning.
        /// Units are in pixels
        /// </summary>
        long VirtualBufferSize { get; }

        /// <summary>
        /// The top y-value of the area in the timeline's "track" that is visible inside the timeline
        /// </summary>
        double ViewportTopOffset { get; }

        /// <summary>
        /// The bottom y-value of the area in the timelines "track" visible inside the timeline
        /// </summary>
        double ViewportBottomOffset { get; }

        /// <summary>
        /// The total vertical space that the tracks take up inside the viewport
        /// </summary>
        double ViewportExtentHeight { get; }

        /// <summary>
        /// The total horizontal space that the tracks take up inside the viewport
        /// </summary>
        double ViewportExtentWidth { get; }

        /// <summary>
        /// A horizontal offset to the left side of the timeline used for panning
        /// </summary>
        double PanToHorizontalPixelOffset { get; set; }

        /// <summary>
        /// A vertical offset to the top of the timeline used for panning
        /// </summary>
        double PanToVerticalPixelOffset { get; set; }

        /// <summary>
        /// A bool for whether zoom should center on the Playhead
        /// </summary>
        bool ShouldZoomCenterOnPlayhead { get; set; }

        /// <summary>
        /// An event initiated when the viewport information has changed
        /// </summary>
        event EventHandler<ViewportInfoChangedEventArgs> ViewportInfoChanged;

        /// <summary>
        /// A command to zoom the timeline to the selection's range
        /// </summary>
        ICommand ZoomToSelectionCommand { get; }

        /// <summary>
        /// A command to zoom the timeline out to its maximum level
        /// </summary>
        ICommand ZoomToMaximumCommand { get; }

        /// <summary>
        /// Zooms into the timeline given a start and end frame
        /// </summary>
        /// <param name="startFrame">A long for the frame where zoom should start</param>
        /// <param name="endFrame">A long for the frame where zoom should stop</param>
        /// <param name="pixelPadding">The number of extra pixels to zoom beyond the given start and end frames</param>
        void ZoomToRange(in long startFrame, in long endFrame, in double pixelPadding);

        /// <summary>
        /// Checks whether the intervals of time defined by starTime and endTime are within the timeline viewport's x range
        /// </summary>
        /// <param name="startTime">A long for the start of the interval in frames</param>
        /// <param name="endTime">A long for the end of the interval in frames</param>
        /// <returns>True if the interval is within the horizontal viewport</returns>
        bool IsMediaInHorizontalViewport(long startTime, long endTime);

        /// <summary>
        /// Pans the timeline towards the location provided
        /// </summary>
        /// <param name="startTime">A long to define the start of the media location to pan towards in frames</param>
        /// <param name="endTime">A long to define the end of the media location to pan towards in frames</param>
        void ScrollHorizontallyToShowInterval(long startTime, long endTime);

        /// <summary>
        /// Pans the timeline vertically towards the location provided
        /// </summary>
        /// <param name="top">A double to define the start of the track to pan towards</param>
        /// <param name="height">A double to define the height of the track</param>
        void ScrollVerticallyToShowInterval(double top, double height);

        /// <summary>
        /// Called when a new timeline has been set for the ViewerWithTimeline
        /// </summary>
        void ResetPropertiesForView();

        /// <summary>
        /// Sets the viewport properties
        /// </summary>
        /// <param name="startPixel">A long for the start pixel of the timeline viewport</param>
        /// <param name="endPixel">A long for the end pixel of the timeline viewport</param>
        /// <param name="topOffset">A double for the top offset of the timeline tracks</param>
        /// <param name="bottomOffset">A double for the bottom offset of the timeline tracks</param>
        /// <param name="extentWidth">A double for the timeline's viewport width</param>
        /// <param name="extentHeight">A double for the timeline's viewport height</param>
        void SetViewportProperties(long startPixel, long endPixel, double topOffset, double bottomOffset, double extentWidth, double extentHeight);
    }
}
