/*
 * Marker rules used when the main timeline is the active host. Markers owned by
 * ObjectId.MainTimelineID are on the mixer, and markers of any media in the media provider's
 * timeline host are also visible. Media additions turn relative pixels into a global frame via the
 * media's start, snap it, and store both relative and global frames. Mixer additions treat pixels
 * as global, snap against the main timeline id and call AddMarkerToTimeline with no range limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using InteropDependencies;

namespace WPFTimeline.Markers
{
    public class MainTimelineMarkerContext : IMarkerContext
    {
        private readonly IMediaProvider _mediaProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IMarkerService _markerService;
        private readonly ITimelineParameterService _timelineParameterService;

        public MainTimelineMarkerContext(
            IMediaProvider mediaProvider,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IMarkerService markerService,
            ITimelineParameterService timelineParameterService)
        {
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
        }

        public bool IsMarkerVisibleInMixer(object markerObject)
        {
            ParameterViewModel? marker = markerObject as ParameterViewModel;
            if (marker == null) { return false; }

            // Markers placed on the timeline itself return at once, without querying the media
            // list.
            if (marker.MediaId == ObjectId.MainTimelineID)
            {
                return true;
            }

            // The timeline host is fetched on each call, so media added or removed since the last
            // call are reflected.
            bool isMarkerInMainTimeline = _mediaProvider.GetTimelineMediaHost().MediaList.Any(m => m.MediaId == marker.MediaId);

            return isMarkerInMainTimeline;
        }

        public bool IsMarkerOnTheMixer(object markerObject)
        {
            ParameterViewModel? marker = markerObject as ParameterViewModel;
            // Null and non-ParameterViewModel objects give false through the null test before the
            // id comparison.
            return marker != null && marker.MediaId == ObjectId.MainTimelineID;
        }

        /// <summary>
        /// For example, a media start of 40 and pixels converting to 10 give 50; a snapped 52 is
        /// stored as relative 12 and global 52.
        /// </summary>
        public void AddMarkerToMedia(IEnumerable<ParameterViewModel> markers, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels)
        {
            long ticks = _pixelsPerFrameProvider.PixelsToFrames(relativeMediaTimeInPixels);
            long mediaStart = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaViewModel, false);
            long relativeTime = ticks + mediaStart;

            long snappedTime = _timelineParameterService.GetSnappedParameterFrame(relativeTime, markers, new() { mediaViewModel.MediaId });

            _markerService.AddMarkerToMedia(markers, snappedTime - mediaStart, snappedTime, mediaViewModel.MediaId);
        }

        /// <summary>
        /// Unlike the group context, there is no range check here, so any converted frame reaches
        /// the marker service after snapping.
        /// </summary>
        public void AddMarkerToMixer(IEnumerable<ParameterViewModel> markers, double timeInPixels)
        {
            long ticks = _pixelsPerFrameProvider.PixelsToFrames(timeInPixels);

            long globalSnappedFrame = _timelineParameterService.GetSnappedParameterFrame(ticks, markers, new() { ObjectId.MainTimelineID });

            _markerService.AddMarkerToTimeline(markers, globalSnappedFrame);
        }

        /// <summary>
        /// The frame is used unchanged, with no snapping and no bounds check.
        /// </summary>
        public void AddMarkerToMixerAtFrame(IEnumerable<ParameterViewModel> markers, long frame)
        {
            _markerService.AddMarkerToTimeline(markers, frame);
        }
    }
}
