/*
 * Classifies a media view model as Visible, Buffer or Hidden for virtualization. Media outside the
 * active tab is Hidden. Otherwise its global frame range is tested first against the viewport and
 * then against the viewport widened on both sides by the virtual buffer size, converted from
 * pixels to frames.
 */
using System;
using WPFCommonFiles.Interfaces;
using WPFTimeline.DataTypes;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using static WPFTimeline.ViewModel.ViewModelBase.MediaViewModelBase;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.Helpers
{
    public class VirtualizedViewportEvaluator : IVirtualizedViewportEvaluator
    {
        private readonly IViewportInfoProvider _viewportInfoProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly ITimelineTabContainerViewModel _tabContainerViewModel;

        public VirtualizedViewportEvaluator(IViewportInfoProvider viewportInfoProvider,
                IPixelsPerFrameProvider pixelsPerFrameProvider,
                ITimelineTabContainerViewModel tabContainerViewModel)
        {
            _viewportInfoProvider = viewportInfoProvider ?? throw new ArgumentNullException(nameof(viewportInfoProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _tabContainerViewModel = tabContainerViewModel ?? throw new ArgumentNullException(nameof(tabContainerViewModel));
        }

        public ViewportState GetMediaViewportState(IMediaViewModel mediaViewModel)
        {
            if (!IsMediaInActiveTab(mediaViewModel, _tabContainerViewModel.ActiveMediaHost))
            {
                return ViewportState.Hidden;
            }

            // Example: a buffer of 300 pixels at 2 pixels per frame gives 150 frames, and the cast
            // truncates fractions. The checked cast throws OverflowException when the quotient
            // falls outside int.
            var bufferFrames = checked((int)(_viewportInfoProvider.VirtualBufferSize
                / (_pixelsPerFrameProvider?.PixelsPerFrame ?? 1)));

            var mediaGlobalIntRange = new IntRange(
                mediaViewModel.MediaTimeDetails.GlobalStartFrame,
                mediaViewModel.MediaTimeDetails.GlobalEndFrame);

            var viewportGlobalIntRange = new IntRange(
                _viewportInfoProvider.ViewportStartFrame,
                _viewportInfoProvider.ViewportEndFrame);

            // With a viewport of 1000 to 2000 and 150 buffer frames, the buffer range is 850 to
            // 2150.
            var bufferGlobalIntRange = checked(new IntRange(
                _viewportInfoProvider.ViewportStartFrame - bufferFrames,
                _viewportInfoProvider.ViewportEndFrame + bufferFrames));

            // Example: media spanning 2100 to 2200 misses that viewport but meets the buffer, so
            // it counts as Buffer.
            if (!mediaGlobalIntRange.Intersects(viewportGlobalIntRange))
            {
                return mediaGlobalIntRange.Intersects(bufferGlobalIntRange)
                    ? ViewportState.Buffer
                    : ViewportState.Hidden;
            }

            return ViewportState.Visible;
        }

        /// <summary>
        /// Walks up ParentMedia until it reaches a group or the top. Media with no parent belongs
        /// to the main timeline. A group's host is compared with the active host by reference. A
        /// non-group parent repeats the test one level higher.
        /// </summary>
        private bool IsMediaInActiveTab(IMediaViewModel mediaViewModel, IMediaHost activeMediaHost)
        {
            var mediaVM = mediaViewModel.ParentMedia;

            if (mediaVM == null)
                return activeMediaHost.IsMainTimeline;
            else if (mediaVM.IsGroup)
                return mediaVM.MediaHostViewModel == activeMediaHost;
            else return(IsMediaInActiveTab(mediaViewModel.ParentMedia, activeMediaHost));
        }
    }
}
