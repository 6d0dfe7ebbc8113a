/*
 * Marker rules used while a non-main media host is active, all measured against the container's
 * current ActiveMediaHost and its MediaOwner. A marker counts as on the mixer when it belongs to
 * the owner, and as visible when it belongs to the owner or to any media in the host's MediaList.
 * Additions convert pixels to a global frame, snap it for the target media, and hand the marker
 * service both the clip-relative frame and the global frame. Mixer additions whose frame lies
 * outside the owner's span from its global start to GlobalVisibleEndFrame are dropped without
 * notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using InteropDependencies;

namespace WPFTimeline.Markers
{
    public class GroupMarkerContext : IMarkerContext
    {
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IMarkerService _markerService;
        private readonly ITimelineParameterService _timelineParameterService;

        public GroupMarkerContext(
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IMarkerService markerService,
            ITimelineParameterService timelineParameterService)
        {
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
        }

        /// <summary>
        /// Anything that is not a ParameterViewModel, including null, counts as not visible.
        /// </summary>
        public bool IsMarkerVisibleInMixer(object markerObject)
        {
            ParameterViewModel? marker = markerObject as ParameterViewModel;
            if (marker == null) { return false; }

            // The host is read on every call, so results follow whichever tab is active now; there
            // is no null check here, and the resolver only builds this context when a host exists.
            var activeMediaHost = _timelineTabContainerViewModel.ActiveMediaHost;
            var activeMediaVM = activeMediaHost.MediaOwner;

            if (marker.MediaId == activeMediaVM.MediaId)
            {
                return true;
            }

            if (activeMediaHost.MediaList.Any(m => m.MediaId == marker.MediaId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This is stricter than visibility: markers of media inside the host's list do not count,
        /// only markers of the owner itself.
        /// </summary>
        public bool IsMarkerOnTheMixer(object markerObject)
        {
            ParameterViewModel? marker = markerObject as ParameterViewModel;
            if (marker == null) { return false; }

            IMediaViewModel activeMediaVM = _timelineTabContainerViewModel.ActiveMediaHost.MediaOwner;
            return marker.MediaId == activeMediaVM.MediaId;
        }

        /// <summary>
        /// For example, a media start of 200 and pixels converting to 30 give global frame 230; if
        /// snapping returns 228, the service receives 28 relative and 228 global.
        /// </summary>
        public void AddMarkerToMedia(IEnumerable<ParameterViewModel> markers, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels)
        {
            long relativeTime = _pixelsPerFrameProvider.PixelsToFrames(relativeMediaTimeInPixels);
            long mediaStart = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaViewModel, false);
            relativeTime += mediaStart;

            long snappedTime = _timelineParameterService.GetSnappedParameterFrame(relativeTime, markers, new() { mediaViewModel.MediaId });

            // The snapped frame is stored relative to the clip start. The snapped global frame
            // is passed as well.
            _markerService.AddMarkerToMedia(markers, snappedTime - mediaStart, snappedTime, mediaViewModel.MediaId);
        }

        /// <summary>
        /// The pixel value is treated as global, since its frame is compared with the owner's
        /// global start and visible end, both bounds inclusive: with 100 to 500, frames 100 and 500
        /// are accepted while 99 and 501 return early.
        /// </summary>
        public void AddMarkerToMixer(IEnumerable<ParameterViewModel> markers, double timeInPixels)
        {
            long ticks = _pixelsPerFrameProvider.PixelsToFrames(timeInPixels);
            var activeMediaHost = _timelineTabContainerViewModel.ActiveMediaHost;
            var activeMediaVM = activeMediaHost.MediaOwner;

            var mediaStart = _mediaTimeCalculationService.GlobalStartFrameOfMedia(activeMediaVM, false);

            if (mediaStart > ticks || ticks > activeMediaVM.MediaTimeDetails.GlobalVisibleEndFrame)
            {
                return;
            }

            // The range check above applies to the unsnapped frame.
            long snappedTime = _timelineParameterService.GetSnappedParameterFrame(ticks, markers, new() { activeMediaVM.MediaId });

            _markerService.AddMarkerToMedia(markers, snappedTime - mediaStart, snappedTime, activeMediaVM.MediaId);
        }

        /// <summary>
        /// The same inclusive bounds check applies, but the given frame is stored as is, with no
        /// pixel conversion and no snapping.
        /// </summary>
        public void AddMarkerToMixerAtFrame(IEnumerable<ParameterViewModel> markers, long frame)
        {
            var activeMediaHost = _timelineTabContainerViewModel.ActiveMediaHost;
            var activeMediaVM = activeMediaHost.MediaOwner;
            var mediaStart = _mediaTimeCalculationService.GlobalStartFrameOfMedia(activeMediaVM, false);

            if (mediaStart > frame || frame > activeMediaVM.MediaTimeDetails.GlobalVisibleEndFrame)
            {
                return;
            }

            _markerService.AddMarkerToMedia(markers, frame - mediaStart, frame, activeMediaVM.MediaId);
        }
    }
}
