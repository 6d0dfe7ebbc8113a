using System;
using WPFTimeline.DataTypes;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.Helpers
{
    /// <summary>
    /// An implementation of <see cref="IVirtualizedViewportEvaluator"/> that replicates the original implementation of viewport evaluation.
    /// </summary>
    public class LegacyVirtualizedViewportEvaluator : IVirtualizedViewportEvaluator
    {
        private readonly IViewportInfoProvider _viewportInfoProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

        /// <summary>
        /// Constructs an instance of the class.
        /// </summary>
        /// <param name="viewportInfoProvider">An instance of <see cref="IViewportInfoProvider"/> from which to pull the necessary information for state evaluation.</param>
        /// <exception cref="ArgumentNullException">Raised when <paramref name="viewportInfoProvider"/> is <c>null</c>.</exception>
        public LegacyVirtualizedViewportEvaluator(IViewportInfoProvider viewportInfoProvider, IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            _viewportInfoProvider = viewportInfoProvider ?? throw new ArgumentNullException(nameof(viewportInfoProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        }

        #region IVirtualizedViewportEvaluator Implementation

        /// <inheritdoc />
        public MediaViewModelBase.ViewportState GetMediaViewportState(IMediaViewModel mediaViewModel)
        {
            // The buffer is converted from pixels to frames and truncated. If no pixels-per-frame
            // value is available, 1 is used; for example, a 300 pixel buffer at 1.5 pixels per
            // frame gives 200 frames.
            int bufferInFrames = (int)(_viewportInfoProvider.VirtualBufferSize / (_pixelsPerFrameProvider?.PixelsPerFrame ?? 1));
            var mediaLocationRange = new IntRange(mediaViewModel.MediaTimeDetails.GlobalVisibleStartTime, mediaViewModel.MediaTimeDetails.GlobalVisibleEndTime);
            var viewport = new IntRange(_viewportInfoProvider.ViewportStartFrame, _viewportInfoProvider.ViewportEndFrame);
            // The viewport is widened by the buffer on both sides, so clips just off screen count
            // as Buffer rather than Outside.
            var bufferRange = new IntRange(_viewportInfoProvider.ViewportStartFrame - bufferInFrames, _viewportInfoProvider.ViewportEndFrame + bufferInFrames);

            // The viewport is tested first, so a clip that touches the viewport is always Inside
            // even though it also falls within the buffer.
            if (mediaLocationRange.Intersects(viewport))
            {
                return MediaViewModelBase.ViewportState.Inside;
            }
            else
            {
                // If we are on the edge of the viewport.  Return buffer
                if (mediaLocationRange.Intersects(bufferRange))
                {
                    return MediaViewModelBase.ViewportState.Buffer;
                }
            }
            return MediaViewModelBase.ViewportState.Outside;
        }

        #endregion IVirtualizedViewportEvaluator Implementation
    }
}
