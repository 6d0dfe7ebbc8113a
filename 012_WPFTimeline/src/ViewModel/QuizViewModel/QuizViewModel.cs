/*
 * View model for one quiz on the timeline or on a media item. Drag, remove and selection requests
 * go to QuizManager with QuizId, and MediaId decides between the timeline and media overloads. A
 * drag runs StartDrag, then Drag for each move, then EndDrag, with IsDragging set true at the
 * start and false at the end. The two commands ask the quiz mediator to switch tabs and are
 * enabled only when exactly one quiz is selected.
 */
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFTimeline.Interfaces;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.ViewModel.QuizViewModel
{
    public class QuizViewModel : ParameterViewModel, IQuizViewModel
    {
        public QuizViewModel(QuizManager quizManager, ITimelineCommandProvider timelineCommandProvider,
            IPixelsPerFrameProvider pixelsPerFrameProvider, IEditingStateSignaller editingStateSignaller, IProjectEditRateProvider projectEditRateProvider, IQuizMediator quizMediator) :
            base(pixelsPerFrameProvider, editingStateSignaller, projectEditRateProvider)
        {
            QuizManager = quizManager;
            TimelineCommandProvider = timelineCommandProvider;
            _quizMediator = quizMediator;
        }

        public QuizManager QuizManager { get; private set; }

        public ITimelineCommandProvider TimelineCommandProvider { get; private set; }

        /// <summary>
        /// Raises the QuizId notification on every set, even when the id is unchanged.
        /// </summary>
        public ObjectId QuizId
        {
            get { return _QuizId; }
            set
            {
                _QuizId = value;
                OnPropertyChanged("QuizId");
            }
        }

        public bool IsOnMedia
        {
            // True for MediaId values above -1, including zero.
            get { return MediaId > -1; }
        }

        public bool IsOnHiddenMedia
        {
            get { return _isOnHiddenMedia; }
            set { SetProperty(ref _isOnHiddenMedia, value, "IsOnHiddenMedia"); }
        }

        public long ParametricTime
        {
            get { return _parametricTime; }
            set{ SetProperty(ref _parametricTime, value, "ParametricTime");}
        }

        public long ParametricTimeNoAdjust
        {
            // Reads the same field as ParametricTime.
            get { return _parametricTime; }
        }

        /// <summary>
        /// Writes the field directly and always raises ParametricTime, whether or not the value
        /// differs.
        /// </summary>
        public void ForceKeyframeTimeUpdate(long keyframeTime)
        {
            _parametricTime = keyframeTime;
            OnPropertyChanged("ParametricTime");
        }

        public void StartDrag()
        {
            // Holding the multiple-selection key toggles this quiz, so a selected quiz becomes
            // deselected; without the key, the quiz is selected with multiple set to false.
            bool isMultipleSelection = Util.IsMultipleSelectionKeyDown();
            bool newSelectedState = isMultipleSelection ? !IsSelected : true;
            SetIsSelected(newSelectedState, isMultipleSelection);
            QuizManager.StartQuizDragOnTimeline(QuizId);
            // Set only after the manager has been told the drag started.
            IsDragging = true;
        }

        public void Drag(long newTime)
        {
            // A MediaId of zero or below routes to the timeline call.
            if (MediaId <= 0)
                QuizManager.QuizDragOnTimeline(QuizId, newTime);
            else
                QuizManager.QuizDragOnMedia(MediaId, QuizId, newTime);
        }

        public void EndDrag()
        {
            // Ends the drag with the timeline call whatever MediaId is.
            QuizManager.EndQuizDragOnTimeline(QuizId);
            IsDragging = false;
        }

        public void RemoveQuiz()
        {
            if (MediaId <= 0)
                QuizManager.RemoveQuizFromTimeline(QuizId);
            else
                QuizManager.RemoveQuizFromMedia(MediaId, QuizId);
        }

        public void SetIsSelected(bool selected, bool multiple)
        {
            if (MediaId <= 0)
                QuizManager.SelectQuiz(QuizId, selected, multiple);
            else
                QuizManager.SelectQuiz(MediaId, QuizId, selected, multiple);
        }

        private void RenameQuiz()
        {
            _quizMediator.SwitchQuizTab(QuizTabType.QuizTitle);
        }

        public ICommand RenameQuizCommand
        {
            get
            {
                // Created once and cached; the CanExecute check recounts SelectedQuizzes each time
                // it is queried, so zero or two selected quizzes disable the command.
                return _RenameQuizCommand ?? (_RenameQuizCommand = new RelayCommand(RenameQuiz, () =>
                        QuizManager.SelectedQuizzes().Count == 1));
            }
        }

        private void EditQuestions()
        {
            _quizMediator.SwitchQuizTab(QuizTabType.EditQuestions);
        }

        public ICommand EditQuestionsCommand
        {
            get
            {
                return _EditQuestionsCommand ?? (_EditQuestionsCommand = new RelayCommand(EditQuestions,
                        () => QuizManager.SelectedQuizzes().Count == 1));
            }
        }

        private readonly IQuizMediator _quizMediator;
        private ObjectId _QuizId;
        private bool _isOnHiddenMedia;
        private long _parametricTime;
        private ICommand _RenameQuizCommand;
        private ICommand _EditQuestionsCommand;
    }
}
