/*
 * Mirrors the engine's quiz reports into QuizViewModel objects in the quiz repository, and passes
 * the user's quiz edits back to the timeline gate. The constructor subscribes to the timeline's
 * add, remove, change, move and selection events for both timeline and media quizzes. Each handler
 * converts engine time to frames, updates the repository, then calls QuizzesChanged so blocked
 * flags and the rightmost offset are recomputed. A quiz keeps a ParametricFrame, relative to its
 * media or equal to its timeline position, and a GlobalFrame built from its media's global start.
 * The quiz context is resolved at construction and again on every timeline tab change, and it sets
 * the repository's mixer filters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SharedManagedTypes;
using InteropDependencies;
using Prism.Events;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Events;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// Keeps the quiz view models in step with the engine's quiz reports, and hands the timeline's
    /// quiz edits to the engine.
    /// </summary>
    public class QuizManager : ViewModelBase, IQuizManager, IDisposable
    {
        private readonly ITimeline _timeline;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IEditingStateSignaller _editingStateSignaller;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IQuizContextResolver _quizContextResolver;
        private readonly IQuizService _quizService;
        private readonly IQuizRepository _quizRepository;
        private readonly IQuizMediator _quizMediator;
        private readonly IProjectRatesProvider _projectRatesProvider;
        /// <summary>
        /// Replaced by SetupQuizContext on every tab change, so the add calls always use the
        /// context of the tab currently shown.
        /// </summary>
        private IQuizContext _quizContext;

        /// <summary>
        /// Each command is built on first read and cached, so bindings that read the property again
        /// get the same instance.
        /// </summary>
        private ICommand _addQuizToSelectedMediaCommand;
        private ICommand _removeSelectedQuizzesCommand;
        private ICommand _removeAllQuizzesCommand;
        private ICommand _removeAllQuizzesFromSelectedMediaCommand;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before any
        /// subscription is made.
        /// </summary>
        public QuizManager(ITimeline timeline, IPixelsPerFrameProvider pixelsPerFrameProvider,
            IEditingStateSignaller editingStateSignaller, IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService,
            IEventAggregator eventAggregator, IQuizContextResolver quizContextResolver, IQuizService quizService,
            IQuizRepository quizRepository, IQuizMediator quizMediator, IProjectRatesProvider projectRatesProvider)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _quizContextResolver = quizContextResolver ?? throw new ArgumentNullException(nameof(quizContextResolver));
            _quizService = quizService ?? throw new ArgumentNullException(nameof(quizService));
            _quizRepository = quizRepository ?? throw new ArgumentNullException(nameof(quizRepository));
            _quizMediator = quizMediator ?? throw new ArgumentNullException(nameof(quizMediator));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            _eventAggregator.GetEvent<SelectedTimelineTabHasChangedEvent>().Subscribe(UpdateTimelineQuizzes);
            // Must run before any add call, because AddQuizToMixer and AddQuizToMedia dereference
            // _quizContext and the repository views need their filters.
            SetupQuizContext();

            _timeline.QuizAddedToTimeline += QuizAddedToTimeline;
            _timeline.QuizRemovedFromTimeline += QuizRemovedFromTimeline;
            _timeline.QuizChangedOnTimeline += QuizChangedOnTimeline;
            _timeline.QuizMovedOnTimeline += QuizMovedOnTimeline;
            _timeline.QuizAddedToMedia += QuizAddedToMedia;
            _timeline.QuizChangedOnMedia += QuizChangedOnMedia;
            _timeline.QuizRemovedFromMedia += QuizRemovedFromMedia;
            _timeline.QuizMovedOnMedia += QuizMovedOnMedia;
            _timeline.QuizSelectionChanged += QuizSelectionChanged;
            // One handler serves both events because it finds each quiz by id across all quizzes,
            // wherever the quiz sits.
            _timeline.MediaQuizSelectionChanged += QuizSelectionChanged;
            _pixelsPerFrameProvider.PixelsPerFrameChanged += OnPixelsPerFrameChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the same timeline and zoom handlers the constructor attached, and only on the
        /// explicit Dispose path, so a disposed manager no longer reacts to those reports.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timeline.QuizAddedToTimeline -= QuizAddedToTimeline;
                _timeline.QuizRemovedFromTimeline -= QuizRemovedFromTimeline;
                _timeline.QuizChangedOnTimeline -= QuizChangedOnTimeline;
                _timeline.QuizMovedOnTimeline -= QuizMovedOnTimeline;
                _timeline.QuizAddedToMedia -= QuizAddedToMedia;
                _timeline.QuizChangedOnMedia -= QuizChangedOnMedia;
                _timeline.QuizRemovedFromMedia -= QuizRemovedFromMedia;
                _timeline.QuizMovedOnMedia -= QuizMovedOnMedia;
                _timeline.QuizSelectionChanged -= QuizSelectionChanged;
                _timeline.MediaQuizSelectionChanged -= QuizSelectionChanged;
                _pixelsPerFrameProvider.PixelsPerFrameChanged -= OnPixelsPerFrameChanged;
            }
        }

        #region Quizzes

        /// <summary>
        /// Zero when there are no quizzes.
        /// </summary>
        public double RightmostQuizPixelOffset
        {
            get
            {
                // The last quiz in frame order has the largest GlobalFrame; for frames 10, 250 and
                // 40 it picks 250 and converts that frame to pixels at the current zoom.
                var rightmostQuiz = _quizRepository.AllQuizzes.OrderBy(quiz => quiz.GlobalFrame).LastOrDefault();
                return rightmostQuiz != null ? _pixelsPerFrameProvider.FramesToPixels(rightmostQuiz.GlobalFrame) : 0;
            }
        }

        public ObservableCollection<IQuizViewModel> GetQuizzesForMediaId(ObjectId mediaId)
        {
            // A new collection built from the matches at call time, so quizzes added or removed
            // later do not appear in it.
            return new ObservableCollection<IQuizViewModel>(_quizRepository.AllQuizzes.Where(quiz => quiz.MediaId == mediaId));
        }

        public IEnumerable<IQuizViewModel> SelectedQuizzes()
        {
            // Evaluated lazily, so IsSelected is read when the caller enumerates, not when this is
            // called.
            return _quizRepository.AllQuizzes.Where(quiz => quiz.IsSelected);
        }

        /// <summary>
        /// Timeline quizzes have no media, so they count as editable.
        /// </summary>
        public IEnumerable<IQuizViewModel> QuizzesOnEditableMediaAndTimeline()
        {
            // ToList takes the result at once, so later enumeration does not query the media
            // provider again.
            return _quizRepository.AllQuizzes.Where(quiz =>
            {
                var media = _mediaProvider.MediaFromId(quiz.MediaId);
                return media == null || !media.IsNotEditable;
            }).ToList();
        }

        public IEnumerable<IQuizViewModel> QuizzesOnEditableMedia()
        {
            return _quizRepository.AllQuizzes.Where(quiz =>
            {
                var media = _mediaProvider.MediaFromId(quiz.MediaId);
                // Unlike the method above, a quiz whose media is not found, such as a timeline
                // quiz, is left out.
                return media != null && !media.IsNotEditable;
            }).ToList();
        }

        public void AddQuizToMixer(double globalTimeInPixels)
        {
            // The current context does the placing; it receives the repository's quizzes in
            // context along with the pixel position.
            _quizContext.AddQuizToMixer(_quizRepository.GetQuizzesInContext(), globalTimeInPixels);
        }

        public void AddQuizToMedia(double relativePixelOffset, IMediaViewModel mediaViewModel)
        {
            _quizContext.AddQuizToMedia(_quizRepository.GetQuizzesInContext(), mediaViewModel, relativePixelOffset);
        }

        /// <summary>
        /// Places the media's quizzes, and those of the media a group holds, at the media's current
        /// start, and shows them only within its visible range and while the media shows.
        /// </summary>
        public void UpdateQuizzesForMedia(IMediaViewModel media)
        {
            foreach (var quiz in _quizRepository.AllQuizzes.Where(quiz => quiz.MediaId == media.MediaId))
            {
                // The global frame is the media's global start plus the quiz's offset within it;
                // media starting at frame 300 with a quiz at parametric frame 45 gives 345.
                // checked throws OverflowException instead of wrapping.
                quiz.GlobalFrame = checked(quiz.ParametricFrame + _mediaTimeCalculationService.GlobalStartFrameOfMedia(media, false));
                var parametricTime = TimeHelper.FrameToTimeUnits(quiz.ParametricFrame, _projectRatesProvider.DurationPerFrame);
                // The test runs in time units and includes both ends, so a quiz exactly on the
                // visible start or end still counts as in range.
                quiz.IsInVisibleRange = parametricTime >= media.MediaTimeDetails.VisibleStartTime && parametricTime <= media.MediaTimeDetails.VisibleEndTime;
                quiz.IsOnHiddenMedia = media.IsInvisible;
            }

            // Recursion reaches media nested in groups at any depth, so their quizzes move with
            // the group too.
            if (media is GroupViewModel group)
            {
                foreach (var childMedia in group.MediaHostViewModel.MediaList)
                {
                    UpdateQuizzesForMedia(childMedia);
                }
            }
        }

        /// <summary>
        /// A quiz on the timeline or on media that shows blocks its frame (as QuizService counts
        /// them): the timeline's quizzes first, then the media's in order. A quiz at a frame that an
        /// earlier quiz blocks is blocked from view.
        /// </summary>
        public void UpdateBlockedQuizzes()
        {
            // Holds the frames already claimed by an earlier blocking quiz.
            var blockedFrames = new HashSet<long>();
            // OrderBy is a stable sort, so timeline quizzes come first and each group keeps its
            // repository order.
            foreach (var quiz in _quizRepository.AllQuizzes.OrderBy(quiz => quiz.IsTimelineParameter ? 0 : 1))
            {
                var media = quiz.IsTimelineParameter ? null : _mediaProvider.MediaFromId(quiz.MediaId);
                // && binds tighter than ||. A quiz on hidden or unfound media never claims a
                // frame, but it can still be blocked by one.
                bool blocksFrame = quiz.IsTimelineParameter || media != null && !media.IsInvisible;
                // Trace: a timeline quiz at frame 100 claims 100 and is not blocked. A visible
                // media quiz at 100 then fails Add and is blocked. A hidden media quiz at 100 is
                // blocked through Contains. A hidden one at 200 is not blocked.
                quiz.IsBlocked = blocksFrame ? !blockedFrames.Add(quiz.GlobalFrame) : blockedFrames.Contains(quiz.GlobalFrame);
            }
        }

        #endregion

        #region Edits handed to the engine

        /// <summary>
        /// These members forward to the timeline gate without touching the view models; the quiz
        /// view models change only when the engine reports back through the handlers below.
        /// </summary>
        public void QuizDragOnMedia(ObjectId mediaId, ObjectId parameterId, long newTime) => _timeline.QuizDragOnMedia(mediaId, parameterId, newTime);

        public void SelectQuiz(ObjectId mediaId, ObjectId parameterId, bool selected, bool multiple) => _timeline.SelectQuiz(mediaId, parameterId, selected, multiple);

        public void SelectQuiz(ObjectId parameterId, bool selected, bool multiple) => _timeline.SelectQuiz(parameterId, selected, multiple);

        public void RemoveQuizFromTimeline(ObjectId parameterId) => _timeline.RemoveQuizFromTimeline(parameterId);

        public void RemoveQuizFromMedia(ObjectId mediaId, ObjectId parameterId) => _timeline.RemoveQuizFromMedia(mediaId, parameterId);

        public void QuizDragOnTimeline(ObjectId parameterId, long newTime) => _timeline.QuizDragOnTimeline(parameterId, newTime);

        public void EndQuizDragOnTimeline(ObjectId parameterId) => _timeline.EndQuizDragOnTimeline(parameterId);

        public void StartQuizDragOnTimeline(ObjectId parameterId) => _timeline.StartQuizDragOnTimeline(parameterId);

        public void ClearQuizSelection() => _timeline.ClearQuizSelection();

        public ICommand AddQuizToSelectedMediaCommand => _addQuizToSelectedMediaCommand ??= new RelayCommand(() => _timeline.AddQuizToSelectedMedia(), () => _timeline.CanAddQuizToSelectedMedia());

        /// <summary>
        /// ToList fixes the selected ids before RemoveQuizzes runs, so removal reports raised
        /// during the call do not alter the list being passed.
        /// </summary>
        public ICommand RemoveSelectedQuizzesCommand => _removeSelectedQuizzesCommand ??= new RelayCommand(() => _timeline.RemoveQuizzes(SelectedQuizzes().Select(quiz => quiz.ParameterId).ToList()), () => SelectedQuizzes().Any());

        /// <summary>
        /// Enabled only while the repository's mixer view, filtered by the current context, holds
        /// any quiz.
        /// </summary>
        public ICommand RemoveAllQuizzesCommand => _removeAllQuizzesCommand ??= new RelayCommand(_quizService.RemoveAllQuizzesOnActiveMixer, () => !_quizRepository.MixerQuizzes.IsEmpty);

        /// <summary>
        /// CanExecute uses QuizzesOnEditableMedia, which skips timeline quizzes and quizzes on
        /// media that cannot be edited.
        /// </summary>
        public ICommand RemoveAllQuizzesFromSelectedMediaCommand => _removeAllQuizzesFromSelectedMediaCommand ??= new RelayCommand(() => _timeline.RemoveAllQuizzesFromSelectedMedia(), () => QuizzesOnEditableMedia().Any());

        #endregion

        #region Engine reports

        /// <summary>
        /// A linear search that returns null for an unknown id; the handlers below return early on
        /// null, so reports for quizzes not held here are ignored.
        /// </summary>
        private QuizViewModel QuizWithId(ObjectId parameterId) => _quizRepository.AllQuizzes.FirstOrDefault(quiz => quiz.ParameterId == parameterId);

        /// <summary>
        /// Converts the engine's time units to frames using the project's duration per frame.
        /// </summary>
        private long ToFrame(long time) => TimeHelper.TimeUnitsToFrame(time, _projectRatesProvider.DurationPerFrame);

        private long GlobalStartFrameOfMedia(ObjectId mediaId) => _mediaTimeCalculationService.GlobalStartFrameOfMedia(_mediaProvider.MediaFromId(mediaId), false);

        /// <summary>
        /// Both frames are set at creation; timeline quizzes pass the same value for each.
        /// </summary>
        private QuizViewModel CreateQuiz(ObjectId mediaId, ObjectId parameterId, long globalFrame, long parametricFrame, string text) =>
            new QuizViewModel(this, _pixelsPerFrameProvider, _projectRatesProvider, _quizMediator)
            {
                MediaId = mediaId,
                ParameterId = parameterId,
                GlobalFrame = globalFrame,
                ParametricFrame = parametricFrame,
                Text = text
            };

        /// <summary>
        /// Called after every repository change, so blocked flags are recomputed before the
        /// rightmost offset binding refreshes.
        /// </summary>
        private void QuizzesChanged()
        {
            UpdateBlockedQuizzes();
            OnPropertyChanged(nameof(RightmostQuizPixelOffset));
        }

        private void UpdateMediaHostingQuiz(ObjectId mediaId)
        {
            // Does nothing when no media has this id.
            _mediaProvider.MediaFromId(mediaId)?.RaiseQuizzesPropertyChanged();
        }

        private void QuizAddedToTimeline(object sender, ParameterAddedToTimelineEventArgs e)
        {
            var frame = ToFrame(e.ParamTime);
            // Timeline quizzes use MainTimelineID as their media id, and their global and
            // parametric frames are equal.
            _quizRepository.AllQuizzes.Add(CreateQuiz(ObjectId.MainTimelineID, e.ParamId, frame, frame, e.ParamText));
            QuizzesChanged();
            // Only timeline adds and removes signal the parameter track state; media quiz reports
            // do not.
            _editingStateSignaller.NotifyParameterTrackStateChanged();
        }

        private void QuizRemovedFromTimeline(object sender, ParameterRemovedFromTimelineEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            _quizRepository.AllQuizzes.Remove(quiz);
            QuizzesChanged();
            _editingStateSignaller.NotifyParameterTrackStateChanged();
        }

        private void QuizChangedOnTimeline(object sender, ParameterChangedOnTimelineEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            // On the timeline, one converted frame serves as both the global and the parametric
            // position.
            quiz.GlobalFrame = quiz.ParametricFrame = ToFrame(e.ParamTime);
            quiz.Text = e.ParamText;
            QuizzesChanged();
        }

        private void QuizMovedOnTimeline(object sender, ParameterMovedEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            quiz.GlobalFrame = quiz.ParametricFrame = ToFrame(e.ParamTime);
            QuizzesChanged();
        }

        private void QuizAddedToMedia(object sender, ParameterAddedToMediaEventArgs e)
        {
            var parametricFrame = ToFrame(e.ParamTime);
            // The global frame is computed once from the media's current start; media starting at
            // frame 120 with a quiz at 30 gives 150. The hosting media is then told to re-read its
            // quizzes.
            _quizRepository.AllQuizzes.Add(CreateQuiz(e.MediaId, e.ParamId, checked(GlobalStartFrameOfMedia(e.MediaId) + parametricFrame), parametricFrame, e.ParamText));
            UpdateMediaHostingQuiz(e.MediaId);
            QuizzesChanged();
        }

        private void QuizChangedOnMedia(object sender, ParameterChangedOnMediaEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            quiz.ParametricFrame = ToFrame(e.ParamTime);
            // Uses the media id from the report, not the one stored on the quiz, to find the start
            // frame.
            quiz.GlobalFrame = checked(GlobalStartFrameOfMedia(e.MediaId) + quiz.ParametricFrame);
            quiz.Text = e.ParamText;
            QuizzesChanged();
        }

        private void QuizRemovedFromMedia(object sender, ParameterRemovedFromMediaEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            _quizRepository.AllQuizzes.Remove(quiz);
            // The removed quiz object is still at hand, so its media id can be read after it
            // leaves the repository.
            UpdateMediaHostingQuiz(quiz.MediaId);
            QuizzesChanged();
        }

        private void QuizMovedOnMedia(object sender, ParameterMovedOnMediaEventArgs e)
        {
            var quiz = QuizWithId(e.ParamId);
            if (quiz == null)
            {
                return;
            }

            // Only ParametricFrame changes here; GlobalFrame keeps its value until
            // UpdateQuizzesForMedia recomputes it.
            quiz.ParametricFrame = ToFrame(e.ParamTime);
            UpdateMediaHostingQuiz(quiz.MediaId);
            QuizzesChanged();
        }

        private void QuizSelectionChanged(object sender, ParameterSelectionChangedEventArgs args)
        {
            foreach (var selection in args.SelectedParameters)
            {
                // The report's KeyframeId is matched against the quiz's ParameterId.
                var quiz = QuizWithId(selection.KeyframeId);
                if (quiz != null)
                {
                    // The editing state is signalled for each selected quiz found; deselections do
                    // not signal.
                    _editingStateSignaller.SetIsParameterEditing(false, true, false);
                    quiz.IsSelected = true;
                }
            }

            foreach (var deselection in args.DeselectedParameters)
            {
                var quiz = QuizWithId(deselection.KeyframeId);
                if (quiz != null)
                {
                    quiz.IsSelected = false;
                }
            }
        }

        private void OnPixelsPerFrameChanged(object sender, EventArgs e)
        {
            // A zoom change moves the rightmost quiz's pixel offset even when no quiz moved.
            OnPropertyChanged(nameof(RightmostQuizPixelOffset));
        }

        /// <summary>
        /// The context decides where the add commands place quizzes and which quizzes the mixer's
        /// views show.
        /// </summary>
        private void SetupQuizContext()
        {
            _quizContext = _quizContextResolver.ResolveQuizContext();
            // The filters are delegates to the new context's methods, so replacing the context
            // re-targets both mixer views.
            _quizRepository.MixerQuizzes.Filter = _quizContext.IsQuizOnTheMixer;
            _quizRepository.VisibleQuizzesInMixer.Filter = _quizContext.IsQuizVisibleInMixer;
        }

        private void UpdateTimelineQuizzes(IMediaHost activeMediaHost)
        {
            // The context is reset first so that RefreshRepository re-evaluates the views with the
            // new filters. Then each hosting media is notified once, since Distinct removes
            // repeated ids.
            SetupQuizContext();
            _quizRepository.RefreshRepository();
            foreach (var mediaId in _quizRepository.AllQuizzes.Where(quiz => !quiz.IsTimelineParameter).Select(quiz => quiz.MediaId).Distinct().ToList())
            {
                UpdateMediaHostingQuiz(mediaId);
            }
        }

        #endregion
    }
}
