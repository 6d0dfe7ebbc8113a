/*
 * Chooses which marker context handles marker operations, based on the tab container's active
 * media host at the moment of the call. A missing host or the main timeline gives a
 * MainTimelineMarkerContext, and any other host gives a GroupMarkerContext. A fresh context is
 * built from the same injected services on each call. The context's type reflects the host when it
 * was resolved, so a context kept across a tab switch keeps its original rules, even though the
 * group context rereads the active host itself.
 */
using System;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Markers
{
    public class MarkerContextResolver : IMarkerContextResolver
    {
        /// <summary>
        /// Only the group context receives the tab container, and only the main timeline context
        /// receives the media provider; the remaining services go to both.
        /// </summary>
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly IMediaProvider _mediaProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IMarkerService _markerService;
        private readonly ITimelineParameterService _timelineParameterService;

        public MarkerContextResolver(
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            IMediaProvider mediaProvider,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IMarkerService markerService,
            ITimelineParameterService timelineParameterService)
        {
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
        }

        public IMarkerContext ResolveMarkerContext()
        {
            // A null host falls to the main timeline branch, which keeps GroupMarkerContext, whose
            // methods dereference ActiveMediaHost directly, from being built without one.
            if (_timelineTabContainerViewModel.ActiveMediaHost == null ||
                _timelineTabContainerViewModel.ActiveMediaHost.IsMainTimeline)
            {
                return new MainTimelineMarkerContext(
                    _mediaProvider,
                    _pixelsPerFrameProvider,
                    _mediaTimeCalculationService,
                    _markerService,
                    _timelineParameterService);
            }
            else
            {
                return new GroupMarkerContext(
                    _timelineTabContainerViewModel,
                    _pixelsPerFrameProvider,
                    _mediaTimeCalculationService,
                    _markerService,
                    _timelineParameterService);
            }
        }
    }
}
