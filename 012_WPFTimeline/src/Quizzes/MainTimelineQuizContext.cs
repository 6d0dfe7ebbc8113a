/*
 * Handles quizzes on the main timeline, where the mixer is the timeline itself and is identified
 * by ObjectId.MainTimelineID rather than by a media owner. Adds onto a media follow the same path
 * as the group context: pixels to frames, made global, snapped, then made relative to the media
 * again. Mixer adds go to AddQuizToTimeline with a global frame and no range check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    ///     For quizzes in main timeline.
    /// </summary>
    public class MainTimelineQuizContext : IQuizContext
    {
        private readonly IMediaProvider _mediaProvider;

        private readonly IQuizService _quizService;

        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

        private readonly ITimelineParameterService _timelineParameterService;

        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;

        public MainTimelineQuizContext(
            IMediaProvider mediaProvider,
            IQuizService quizService,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            ITimelineParameterService timelineParameterService,
            IMediaTimeCalculationService mediaTimeCalculationService)
        {
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _quizService = quizService ?? throw new ArgumentNullException(nameof(quizService));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        }

        public bool IsQuizVisibleInMixer(object quizObject)
        {
            if (!(quizObject is QuizViewModel quiz))
                return false;

            // Quizzes on the timeline itself count as visible. Others are visible only when their
            // media is in the main timeline host's MediaList, which is fetched from the media
            // provider on each call.
            if (quiz.MediaId == ObjectId.MainTimelineID)
                return true;

            return _mediaProvider.GetTimelineMediaHost().MediaList.Any(m => m.MediaId == quiz.MediaId);
        }

        public bool IsQuizOnTheMixer(object quizObject) => quizObject is QuizViewModel quiz && quiz.MediaId == ObjectId.MainTimelineID;


        public void AddQuizToMedia(IEnumerable<QuizViewModel> quizzes, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels)
        {
            // Converted frames are relative to the media. Adding its global start lets snapping
            // work in timeline frames, and subtracting the start afterwards gives back a
            // media-relative offset.
            long relativeMediaTimeInFrames = _pixelsPerFrameProvider.PixelsToFrames(relativeMediaTimeInPixels);
            long startFrameOfMedia = _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaViewModel);
            relativeMediaTimeInFrames += startFrameOfMedia;
            long snappedFrame = _timelineParameterService.GetSnappedParameterFrame(relativeMediaTimeInFrames, quizzes, new List<ObjectId>() { mediaViewModel.MediaId });
            _quizService.AddQuizToMedia(snappedFrame - startFrameOfMedia, mediaViewModel.MediaId);
        }

        public void AddQuizToMixer(IEnumerable<QuizViewModel> quizzes, double timeInPixels)
        {
            long timeInFrames = _pixelsPerFrameProvider.PixelsToFrames(timeInPixels);
            // Timeline frames are already global, so the snapped frame is stored directly, with no
            // start subtraction and no bounds check against any media.
            long snappedFrame = _timelineParameterService.GetSnappedParameterFrame(timeInFrames, quizzes, new List<ObjectId>() { ObjectId.MainTimelineID });
            _quizService.AddQuizToTimeline(snappedFrame);
        }

        public void AddQuizToMixerAtFrame(IEnumerable<QuizViewModel> quizzes, long frame)
        {
            // The frame goes straight to the timeline and is neither snapped nor range-checked.
            _quizService.AddQuizToTimeline(frame);
        }
    }
}
