/*
 * Chooses which quiz context applies to the timeline tab currently shown. It builds a fresh
 * context on each call from the same injected services. It picks the main-timeline context when no
 * media host is active or the active one is the main timeline, and the group context otherwise.
 */
using System;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Quizzes
{
    public class QuizContextResolver : IQuizContextResolver
    {
        /// <summary>
        /// The container is consulted only at resolve time here, but it is also handed to the group
        /// context, which reads the active host again on each of its own calls.
        /// </summary>
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly IMediaProvider _mediaProvider;
        private readonly IQuizService _quizService;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly ITimelineParameterService _timelineParameterService;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;

        public QuizContextResolver(
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            IMediaProvider mediaProvider,
            IQuizService quizService,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            ITimelineParameterService timelineParameterService,
            IMediaTimeCalculationService mediaTimeCalculationService)
        {
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _quizService = quizService ?? throw new ArgumentNullException(nameof(quizService));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        }

        public IQuizContext ResolveQuizContext()
        {
            // A null host falls back to the main-timeline context, which never touches
            // ActiveMediaHost, so callers get a usable context even with no host active.
            if (_timelineTabContainerViewModel.ActiveMediaHost == null || _timelineTabContainerViewModel.ActiveMediaHost.IsMainTimeline)
            {
                return new MainTimelineQuizContext(_mediaProvider, _quizService, _pixelsPerFrameProvider, _timelineParameterService, _mediaTimeCalculationService);
            }
            else
            {
                // The argument order differs from MainTimelineQuizContext, and the group context
                // receives the tab container instead of the media provider.
                return new GroupQuizContext(_timelineTabContainerViewModel, _mediaTimeCalculationService, _quizService, _pixelsPerFrameProvider, _timelineParameterService);
            }
        }
    }
}
