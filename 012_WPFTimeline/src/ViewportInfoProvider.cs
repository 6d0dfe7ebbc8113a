/*
 * Stores the horizontal pixel window and vertical offsets that the scroll viewer pushes in through
 * SetViewportProperties, and derives frame and time values from them through the pixels-per-frame
 * provider, so the frame values follow every zoom without being stored. Every real change to the
 * stored values, and every zoom, passes through OnViewportInfoChanged, which raises
 * ViewportInfoChanged with a flag telling whether the last frame in view moved. Zoom and scroll
 * requests never write the stored window; they set the PanTo offsets, and the window changes only
 * when the view reports its new layout back.
 */
using System;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;

namespace WPFTimeline
{
    /// <summary>
    /// Keeps the timeline viewport that the scroll viewer reports and converts it to frames at the
    /// current zoom. Pan offsets set here ask the view to scroll.
    /// </summary>
    public class ViewportInfoProvider : ViewModelBase, IViewportInfoProvider
    {
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaProvider _mediaProvider;

        private long _viewportStartPixel;
        private long _viewportEndPixel;
        /// <summary>
        /// Last end frame passed to listeners; compared with the fresh value to set the event's
        /// flag, so it lags ViewportEndFrame until the next notification.
        /// </summary>
        private long _viewportEndFrame;
        private double _viewportTopOffset;
        private double _viewportBottomOffset;
        private double _viewportExtentWidth;
        private double _viewportExtentHeight;
        private double _panToHorizontalPixelOffset;
        private double _panToVerticalPixelOffset;
        private bool _shouldZoomCenterOnPlayhead = true;
        private ICommand _zoomToSelectionCommand;
        private ICommand _zoomToMaximumCommand;

        public ViewportInfoProvider(IPixelsPerFrameProvider pixelsPerFrameProvider, IMediaProvider mediaProvider)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));

            // A zoom moves the frames under unchanged pixels.
            _pixelsPerFrameProvider.PixelsPerFrameChanged += (sender, e) => OnViewportInfoChanged();
        }

        public event EventHandler<ViewportInfoChangedEventArgs> ViewportInfoChanged;

        public long ViewportStartPixel => _viewportStartPixel;

        public long ViewportEndPixel => _viewportEndPixel;

        /// <summary>
        /// Recomputed on every read from the stored pixel, so a zoom changes it without any write
        /// here.
        /// </summary>
        public long ViewportStartFrame => _pixelsPerFrameProvider.PixelsToFrames(_viewportStartPixel);

        public long ViewportEndFrame => _pixelsPerFrameProvider.PixelsToFrames(_viewportEndPixel);

        /// <summary>
        /// Frames across the whole scrollable width, not only the visible part.
        /// </summary>
        public long ViewportTotalFrames => _pixelsPerFrameProvider.PixelsToFrames(_viewportExtentWidth);

        /// <summary>
        /// One viewport width past each side of the window.
        /// </summary>
        public long VirtualBufferSize => _viewportEndPixel - _viewportStartPixel;

        public long VirtualBufferSizeInFrames => _pixelsPerFrameProvider.PixelsToFrames(VirtualBufferSize);

        public double ViewportTopOffset => _viewportTopOffset;

        public double ViewportBottomOffset => _viewportBottomOffset;

        public double ViewportExtentHeight => _viewportExtentHeight;

        public double ViewportExtentWidth => _viewportExtentWidth;

        public double PanToHorizontalPixelOffset
        {
            get => _panToHorizontalPixelOffset;
            set => SetProperty(ref _panToHorizontalPixelOffset, value);
        }

        public double PanToVerticalPixelOffset
        {
            get => _panToVerticalPixelOffset;
            set => SetProperty(ref _panToVerticalPixelOffset, value);
        }

        public bool ShouldZoomCenterOnPlayhead
        {
            get => _shouldZoomCenterOnPlayhead;
            set => SetProperty(ref _shouldZoomCenterOnPlayhead, value);
        }

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand ZoomToSelectionCommand => _zoomToSelectionCommand ??= new RelayCommand(ZoomToSelection);

        /// <summary>
        /// Jumps to the provider's maximum pixels per frame through the same zooming setter that
        /// ZoomToRange uses.
        /// </summary>
        public ICommand ZoomToMaximumCommand => _zoomToMaximumCommand ??= new RelayCommand(
            () => _pixelsPerFrameProvider.PixelsPerFrameWithIsZoomingUpdate = _pixelsPerFrameProvider.PixelsPerFrameMaximum);

        public void SetViewportProperties(long startPixel, long endPixel, double topOffset, double bottomOffset, double extentWidth, double extentHeight)
        {
            // Exact comparison of all six values skips a notification when the scroll viewer
            // reports the same layout twice; any single difference stores all six and notifies
            // once.
            if (_viewportStartPixel == startPixel && _viewportEndPixel == endPixel && _viewportTopOffset == topOffset &&
                _viewportBottomOffset == bottomOffset && _viewportExtentWidth == extentWidth && _viewportExtentHeight == extentHeight)
            {
                return;
            }

            _viewportStartPixel = startPixel;
            _viewportEndPixel = endPixel;
            _viewportTopOffset = topOffset;
            _viewportBottomOffset = bottomOffset;
            _viewportExtentWidth = extentWidth;
            _viewportExtentHeight = extentHeight;
            OnViewportInfoChanged();
        }

        public void ResetPropertiesForView()
        {
            // Going through SetViewportProperties lets listeners hear of the reset unless
            // everything was already zero; the pan offsets are then zeroed so the view scrolls
            // back to the origin.
            SetViewportProperties(0, 0, 0, 0, 0, 0);
            PanToHorizontalPixelOffset = 0;
            PanToVerticalPixelOffset = 0;
        }

        public void ZoomToRange(in long startFrame, in long endFrame, in double pixelPadding)
        {
            // Usable width is the visible span minus padding on both sides. Example: a 1000 px
            // window with 50 px padding leaves 900 px, and fitting frames 100 to 400 gives 900 /
            // 300 = 3 pixels per frame.
            double width = _viewportEndPixel - _viewportStartPixel - 2 * pixelPadding;
            // An empty or reversed range, or padding that uses up the whole window, leaves zoom
            // and scroll untouched and avoids dividing by zero or by a negative width.
            if (endFrame <= startFrame || width <= 0)
            {
                return;
            }

            _pixelsPerFrameProvider.PixelsPerFrameWithIsZoomingUpdate = width / (endFrame - startFrame);
            // Converts the start frame at the new zoom and backs off by the padding, so the range
            // begins that many pixels inside the left edge. The result is clamped at 0 because a
            // scroll offset cannot be negative. In the example, if frame 100 maps to 300 px, the
            // pan offset is 250.
            PanToHorizontalPixelOffset = Math.Max(0, _pixelsPerFrameProvider.FramesToPixels(startFrame) - pixelPadding);
        }

        public bool IsMediaInHorizontalViewport(long startTime, long endTime)
        {
            // Overlap test in time units: true when the interval starts no later than the right
            // edge and ends no earlier than the left edge, so an interval that only touches an
            // edge counts as visible.
            return startTime <= _pixelsPerFrameProvider.PixelsToTimeUnits(_viewportEndPixel) &&
                   endTime >= _pixelsPerFrameProvider.PixelsToTimeUnits(_viewportStartPixel);
        }

        public void ScrollHorizontallyToShowInterval(long startTime, long endTime)
        {
            double startPixel = _pixelsPerFrameProvider.TimeUnitsToPixels(startTime);
            double endPixel = _pixelsPerFrameProvider.TimeUnitsToPixels(endTime);
            long width = _viewportEndPixel - _viewportStartPixel;

            // An interval wider than the viewport shows from its start.
            if (startPixel < _viewportStartPixel || endPixel - startPixel > width)
            {
                PanToHorizontalPixelOffset = startPixel;
            }
            else if (endPixel > _viewportEndPixel)
            {
                // Only the right end is outside the window, so it scrolls just far enough to put
                // endPixel on the right edge. Example: with window 0–1000 and interval 900–1100,
                // the offset becomes 100. A fully visible interval causes no pan.
                PanToHorizontalPixelOffset = endPixel - width;
            }
        }

        public void ScrollVerticallyToShowInterval(double top, double height)
        {
            // Same rule vertically, with the visible height taken from the bottom and top offsets.
            // An item taller than the view whose top is already in view gets aligned by its
            // bottom.
            if (top < _viewportTopOffset)
            {
                PanToVerticalPixelOffset = top;
            }
            else if (top + height > _viewportBottomOffset)
            {
                PanToVerticalPixelOffset = top + height - (_viewportBottomOffset - _viewportTopOffset);
            }
        }

        private void ZoomToSelection()
        {
            // Fits the span from the earliest start to the latest end among the selected media,
            // with no padding; with nothing selected the zoom stays as it is.
            var selected = _mediaProvider.SelectedMedia();
            if (selected.Count == 0)
            {
                return;
            }

            ZoomToRange(selected.Min(m => m.MediaTimeDetails.GlobalStartFrame), selected.Max(m => m.MediaTimeDetails.GlobalEndFrame), 0);
        }

        private void OnViewportInfoChanged()
        {
            // Reads the end frame at the current zoom, so both a scroll and a zoom can set the
            // flag. The stored value is updated before the event is raised, so handlers see a
            // consistent state.
            long endFrame = ViewportEndFrame;
            bool endFrameChanged = endFrame != _viewportEndFrame;
            _viewportEndFrame = endFrame;
            ViewportInfoChanged?.Invoke(this, new ViewportInfoChangedEventArgs(endFrameChanged));
        }
    }
}
