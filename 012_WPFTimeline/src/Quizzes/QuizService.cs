/*
 * Entry point for adding, removing and showing quizzes. Each add checks the deployment switch and
 * tells the quiz mediator about a new question. It then sends the timeline a time converted from
 * the frame using the project's duration per frame, and finally records the addition in editing
 * analytics. Removal gathers ParameterIds from a repository collection and hands them to the
 * timeline in a single call. Showing a quiz delegates to the parameter service, using the mixer
 * quiz view. Every dependency is required and checked in the constructor.
 */
using InteropDependencies;
using InteropDependencies.DeploymentTool;
using InteropDependencies.Timeline;
using ITimeline = WPFCommonFiles.Interfaces.ITimeline;
using SharedManagedTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;

namespace WPFTimeline.Quizzes
{
    public class QuizService : IQuizService
    {
        readonly IDeploymentSwitchGate _deploymentSwitchGate;
        readonly IQuizMediator _quizMediator;
        readonly ITimeline _timeline;
        readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        readonly IMediaProvider _mediaProvider;
        readonly IQuizRepository _quizRepository;
        readonly ITimelineParameterService _timelineParameterService;
        readonly IProjectRatesProvider _projectRatesProvider;

        public QuizService(IDeploymentSwitchGate deploymentSwitchGate,
            IQuizMediator quizMediator,
            ITimeline timeline,
            IEditingAnalyticsEventTracker editingAnalyticsEventTracker,
            IMediaProvider mediaProvider,
            IQuizRepository quizRepository,
            ITimelineParameterService timelineParameterService,
            IProjectRatesProvider projectRatesProvider)
        {
            _deploymentSwitchGate = deploymentSwitchGate ?? throw new ArgumentNullException(nameof(deploymentSwitchGate));
            _quizMediator = quizMediator ?? throw new ArgumentNullException(nameof(quizMediator));
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _quizRepository = quizRepository ?? throw new ArgumentNullException(nameof(quizRepository));
            _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        }

        /// <summary>
        /// A quiz blocks the frame when its GlobalFrame equals frame and either its ParameterId is
        /// -1 or its media exists and is not invisible. For example, a quiz at frame 120 on
        /// invisible media does not block frame 120, and neither does one whose media lookup
        /// returns null.
        /// </summary>
        bool QuizzesExistOnTimelineOrVisibleMedia(IEnumerable<QuizViewModel> quizzes, long frame)
        {
            return quizzes.Any(m => m.GlobalFrame == frame && (m.ParameterId == -1 || _mediaProvider.MediaFromId(m.MediaId) != null && !_mediaProvider.MediaFromId(m.MediaId).IsInvisible));
        }

        /// <summary>
        /// Returns false whenever quizzing features are hidden. Otherwise it returns true only if
        /// no quiz blocks the frame, so an empty sequence allows any frame.
        /// </summary>
        public bool CanAddQuizAtFrame(IEnumerable<QuizViewModel> quizzes, long frame)
        {
            if (_deploymentSwitchGate.ShouldShowQuizzingFeatures() is false)
            {
                return false;
            }

            return !QuizzesExistOnTimelineOrVisibleMedia(quizzes, frame);
        }

        public void AddQuizToTimeline(long frame)
        {
            if (_deploymentSwitchGate.ShouldShowQuizzingFeatures() is false)
            {
                return;
            }

            // The mediator is told before the timeline call, and analytics are recorded only after
            // the timeline call returns.
            _quizMediator.AddNewQuestion();
            _timeline.AddQuizToTimeline(TimeHelper.FrameToTimeUnits(frame, _projectRatesProvider.DurationPerFrame));

            _editingAnalyticsEventTracker.AddedQuiz();
        }

        public void AddQuizToMedia(long frame, ObjectId mediaId)
        {
            if (_deploymentSwitchGate.ShouldShowQuizzingFeatures() is false)
            {
                return;
            }

            _quizMediator.AddNewQuestion();
            // Same sequence as AddQuizToTimeline, with the media id passed along with the
            // converted time.
            _timeline.AddQuizToMedia(mediaId, TimeHelper.FrameToTimeUnits(frame, _projectRatesProvider.DurationPerFrame));

            _editingAnalyticsEventTracker.AddedQuiz();
        }

        public void RemoveAllQuizzesOnActiveMixer()
        {
            // Reads the MixerQuizzes view, so only items that view currently exposes are removed;
            // RemoveAllQuizzes reads the full AllQuizzes collection instead. Neither removal
            // checks the deployment switch.
            var parameterIds = _quizRepository.MixerQuizzes.Cast<IQuizViewModel>().Select(q => q.ParameterId);
            _timeline.RemoveQuizzes(parameterIds);
        }

        public void RemoveAllQuizzes()
        {
            var parameterIds = _quizRepository.AllQuizzes.Cast<IQuizViewModel>().Select(q => q.ParameterId);
            _timeline.RemoveQuizzes(parameterIds);
        }

        public void ShowQuiz(ParameterViewModel parameterViewModel)
        {
            _timelineParameterService.ShowParameter(_quizRepository.MixerQuizzes, parameterViewModel);
        }
    }
}
