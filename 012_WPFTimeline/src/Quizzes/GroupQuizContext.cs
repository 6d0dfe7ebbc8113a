/*
 * Places quizzes on a group timeline and answers whether a quiz belongs to it or shows in it. Each
 * add turns a pixel position into frames with the pixels-per-frame provider and makes it global
 * using the media's global start frame. It then passes that frame, the quizzes and the target
 * media id to GetSnappedParameterFrame, and stores the result through the quiz service relative to
 * the media start. The group's own media is read from ActiveMediaHost.MediaOwner at call time, so
 * results follow whichever host is active then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    ///     For quizzes in group timeline.
    /// </summary>
    public class GroupQuizContext : IQuizContext
    {
        /// <summary>
        /// The active host is read from this container on every call, so ActiveMediaHost must be
        /// non-null whenever a mixer method runs.
        /// </summary>
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;

        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;

        private readonly IQuizService _quizService;

        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

        private readonly ITimelineParameterService _timelineParameterService;

        public GroupQuizContext(
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IQuizService quizService,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            ITimelineParameterService timelineParameterService)
        {
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _quizService = quizService ?? throw new ArgumentNullException(nameof(quizService));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
        }

        public void AddQuizToMedia(IEnumerable<QuizViewModel> quizzes, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels)
        {
            // The pixel position is relative to the media, so the media's global start is added
            // before snapping and subtracted again before storing. For example, 120 frames on a
            // media starting at 1000 is snapped at 1120, and a returned 1125 is stored as 125.
            long relativeMediaTimeInFrames = _pixelsPerFrameProvider.PixelsToFrames(relativeMediaTimeInPixels);
            long startFrameOfMedia = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaViewModel);
            relativeMediaTimeInFrames += startFrameOfMedia;
            long snappedFrame = _timelineParameterService.GetSnappedParameterFrame(relativeMediaTimeInFrames, quizzes, new List<ObjectId>() { mediaViewModel.MediaId });
            _quizService.AddQuizToMedia(snappedFrame - startFrameOfMedia, mediaViewModel.MediaId);
        }

        public void AddQuizToMixer(IEnumerable<QuizViewModel> quizzes, double timeInPixels)
        {
            long timeInFrames = _pixelsPerFrameProvider.PixelsToFrames(timeInPixels);
            IMediaViewModel media = _timelineTabContainerViewModel.ActiveMediaHost.MediaOwner;
            long mediaStartFrame = _mediaTimeCalculationService.GlobalStartFrameOfMedia(media);
            // Unlike AddQuizToMedia, the position is already a global frame. Frames outside the
            // media's start and GlobalVisibleEndFrame, both inclusive, are dropped without adding
            // anything. With start 500 and end 900, frame 450 is ignored, and 600 is stored at 100
            // if snapping leaves it unchanged.
            if (mediaStartFrame > timeInFrames || timeInFrames > media.MediaTimeDetails.GlobalVisibleEndFrame) return;
            long snappedFrame = _timelineParameterService.GetSnappedParameterFrame(timeInFrames, quizzes, new List<ObjectId>() { media.MediaId });
            _quizService.AddQuizToMedia(snappedFrame - mediaStartFrame, media.MediaId);
        }

        public void AddQuizToMixerAtFrame(IEnumerable<QuizViewModel> quizzes, long frame)
        {
            IMediaViewModel mixerMedia = _timelineTabContainerViewModel.ActiveMediaHost.MediaOwner;
            long mediaStartFrame = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mixerMedia);
            // This uses the same inclusive range check as AddQuizToMixer, but the frame is used as
            // given, without GetSnappedParameterFrame.
            if (mediaStartFrame > frame || frame > mixerMedia.MediaTimeDetails.GlobalVisibleEndFrame) return;
            _quizService.AddQuizToMedia(frame - mediaStartFrame, mixerMedia.MediaId);
        }

        public bool IsQuizOnTheMixer(object quizObject)
        {
            // The host is read before the type check, so a null ActiveMediaHost throws even for a
            // non-quiz object.
            IMediaViewModel media = _timelineTabContainerViewModel.ActiveMediaHost.MediaOwner;
            if (quizObject is QuizViewModel quiz) return quiz.MediaId == media.MediaId;
            return false;
        }

        public bool IsQuizVisibleInMixer(object quizObject)
        {
            if (!(quizObject is QuizViewModel quiz))
                return false;
            var host = _timelineTabContainerViewModel.ActiveMediaHost;
            IMediaViewModel media = host.MediaOwner;
            if (quiz.MediaId == media.MediaId)
                return true;
            // A quiz also shows in the mixer when it sits on any media listed in the active host's
            // MediaList.
            return host.MediaList.Any(m => m.MediaId == quiz.MediaId);
        }
    }
}
