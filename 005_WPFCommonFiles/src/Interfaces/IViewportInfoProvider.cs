using System;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IViewportInfoProvider
    {
        /// <summary>
        /// Timeline Viewport GUI-relative Pixel offset of the Beginning of the user-visible Timeline from "0".
        /// </summary>
        long ViewportStartPixel { get; }

        /// <summary>
        /// Timeline Viewport GUI-relative Pixel offset of the End of the user-visible Timeline from "0".
        /// Also, the "Width" of the Timeline Canvas/Viewport measured in Pixels.
        /// </summary>
        long ViewportEndPixel { get; }

        /// <summary>
        /// Timeline Viewport GUI-relative Frame offset of the Beginning of the user-visible Timeline from "0".
        /// </summary>
        long ViewportStartFrame { get; }

        /// <summary>
        /// Timeline Viewport GUI-relative Frame offset of the End of the user-visible Timeline from "0".
        /// </summary>
        long ViewportEndFrame { get; }

        /// <summary>
        /// Number of frames in the entire Project Timeline.
        /// The integral duration of all the frames in the project -- not just the user-visible viewport frame count,
        /// but also the frames in the Offscreen virtual buffers.
        /// </summary>
        long ViewportTotalFrames { get; }

        /// <summary>
        /// Timeline Viewport previously determined length of Offscreen virtual buffer past the right and left window sides.
        /// </summary>
        long VirtualBufferSize { get; }

        /// <summary>
        /// Timeline Viewport previously determined length of Offscreen virtual buffer past the right and left window sides.
        /// NOTE: Current Collapsed Implementation uses FRAMES!
        /// </summary>
        long VirtualBufferSizeInFrames { get; }

        /// <summary>
        /// Timeline Viewport current vertical (top) offset from "0"/top of the viewport.
        /// </summary>
        double ViewportTopOffset { get; }

        /// <summary>
        /// Timeline Viewport current vertical (bottom) offset from "0"/top of the viewport.
        /// EXAMPLE: If you had 5 tracks in the Timeline Viewport, each of height 70px, your bottom offset would be 350px.
        /// </summary>
        double ViewportBottomOffset { get; }

        /// <summary>
        /// Timeline Viewport GUI's vertical height from "0" at the top of the window,
        /// based on the length of the tracks inside the current viewport.
        /// EXAMPLE: Place 5 tracks in the window, each 70px high, and the Timeline extent height would be 350px.
        /// </summary>
        double ViewportExtentHeight { get; }

        /// <summary>
        /// Timeline Viewport GUI's horizontal width from "0" at the right of the Timeline viewport,
        /// at the current zoom level.  Returns "pixels" or screen units, not frames.
        /// </summary>
        double ViewportExtentWidth { get; }

        /// <summary>
        /// Pixel offsets to pan to. Setting them asks the viewport to scroll.
        /// </summary>
        double PanToHorizontalPixelOffset { get; set; }

        double PanToVerticalPixelOffset { get; set; }

        /// <summary>
        /// When true, zooming keeps the playhead centered instead of the viewport start.
        /// </summary>
        bool ShouldZoomCenterOnPlayhead { get; set; }

        /// <summary>
        /// Fits startFrame through endFrame into the viewport and leaves pixelPadding pixels of
        /// margin at each side.
        /// </summary>
        void ZoomToRange(in long startFrame, in long endFrame, in double pixelPadding);

        /// <returns>True if any portion of the passed-in interval is visible in the horizontal viewport.</returns>
        bool IsMediaInHorizontalViewport(long startTime, long endTime);

        /// <summary>
        /// Uses what we have computed for the current timeline viewport,
        /// and calls ScrollXTo to pan as horizontally as possible, to show
        /// the passed-in time interval.
        /// </summary>
        void ScrollHorizontallyToShowInterval(long startTime, long endTime);

        /// <summary>
        /// Scrolls so the band from top to top plus height is visible.
        /// </summary>
        void ScrollVerticallyToShowInterval(double top, double height);

        void ResetPropertiesForView();

        /// <summary>
        /// Called by the view after layout to push its current geometry into this provider.
        /// </summary>
        void SetViewportProperties(long startPixel, long endPixel, double topOffset, double bottomOffset, double extentWidth, double extentHeight);

        /// <summary>
        /// The scale in the Editor's Timeline is calculated using a timestamp representing the virtual Timeline's far right extent.
        /// Example: If your Project is very long, like 10 minutes, the scale in the Timeline will
        ///          accommodate representing all of your video from 00;00;00;00 to 00:10;00;00;00,
        ///          scaling up or down as required to find just the right Zoom level that covers
        ///          whatever size the Timeline currently occupies.
        /// </summary>
        event EventHandler<ViewportInfoChangedEventArgs> ViewportInfoChanged;

        ICommand ZoomToSelectionCommand { get; }

        ICommand ZoomToMaximumCommand { get; }
    }
}
