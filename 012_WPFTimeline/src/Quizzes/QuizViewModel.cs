/*
 * Quiz view model that routes selection, dragging and removal to IQuizManager. It picks the
 * timeline or media overload by whether MediaId is positive. It also exposes two commands that
 * switch the quiz editor tab through the mediator. StartDrag selects the quiz and begins the
 * manager's drag before setting IsDragging; EndDrag ends the drag and clears the flag, with Drag
 * calls in between.
 */
using InteropDependencies;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Input;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFTimeline.Parameters;

namespace WPFTimeline.Quizzes
{
    public class QuizViewModel : ParameterViewModel, IQuizViewModel
    {
        readonly IQuizMediator _quizMediator;

        ICommand _RenameQuizCommand;
        ICommand _EditQuestionsCommand;

        public QuizViewModel(IQuizManager quizManager, IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider, IQuizMediator quizMediator) : base(pixelsPerFrameProvider, projectRatesProvider)
        {
            QuizManager = quizManager;
            _quizMediator = quizMediator;
        }

        public IQuizManager QuizManager { get; private set; }

        public void StartDrag()
        {
            // With the multiple-selection key held the quiz toggles, so an already selected quiz
            // is deselected; without it the quiz is selected with multiple set to false.
            var multiple = KeyboardUtil.IsMultipleSelectionKeyDown();
            var selected = multiple ? !IsSelected : true;
            SetIsSelected(selected, multiple);

            QuizManager.StartQuizDragOnTimeline(ParameterId);
            IsDragging = true;
        }

        public void Drag(long newTime)
        {
            // A MediaId of zero or less takes the timeline path; any positive id takes the media
            // path.
            if (MediaId <= 0)
            {
                QuizManager.QuizDragOnTimeline(ParameterId, newTime);
            }
            else
            {
                QuizManager.QuizDragOnMedia(MediaId, ParameterId, newTime);
            }
        }

        public void EndDrag()
        {
            // Always uses the timeline end call, whatever the MediaId.
            QuizManager.EndQuizDragOnTimeline(ParameterId);
            IsDragging = false;
        }

        public void RemoveQuiz()
        {
            if (MediaId <= 0)
            {
                QuizManager.RemoveQuizFromTimeline(ParameterId);
            }
            else
            {
                QuizManager.RemoveQuizFromMedia(MediaId, ParameterId);
            }
        }

        public void SetIsSelected(bool selected, bool multiple)
        {
            if (MediaId <= 0)
            {
                QuizManager.SelectQuiz(ParameterId, selected, multiple);
            }
            else
            {
                QuizManager.SelectQuiz(MediaId, ParameterId, selected, multiple);
            }
        }

        void RenameQuiz()
        {
            _quizMediator.SwitchQuizTab(QuizTabType.Starting);
        }

        public ICommand RenameQuizCommand
        {
            get
            {
                // Created on first read and reused afterwards. The command can run only when the
                // manager reports exactly one selected quiz.
                return _RenameQuizCommand ??
                    (_RenameQuizCommand = new RelayCommand(() => RenameQuiz(), () => QuizManager.SelectedQuizzes().Count() == 1));
            }
        }

        void EditQuestions()
        {
            _quizMediator.SwitchQuizTab(QuizTabType.Questions);
        }

        public ICommand EditQuestionsCommand
        {
            get
            {
                // Same pattern and enable rule as RenameQuizCommand, but it switches to the
                // Questions tab instead of Starting.
                return _EditQuestionsCommand ??
                    (_EditQuestionsCommand = new RelayCommand(() => EditQuestions(), () => QuizManager.SelectedQuizzes().Count() == 1));
            }
        }
    }
}
