/*
 * Holds the quiz properties shown in the panel: quiz name, results and graded flags, timeline
 * markers, and an ordered collection of QuizQuestion rows, each with its answer rows. Data comes
 * in through UpdateUI, which pulls selection and quiz arguments from the properties panel and
 * passes them to UpdateQuizProperties to reconcile the existing rows in place. Edits go out
 * through property setters and commands that call the panel; adding and moving questions do not
 * reshape the collections directly. Mediator events switch the selected tab or set
 * IsAddingNewQuestion, a flag the next reconciliation consumes to focus the last question.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Mediators;
using InteropDependencies;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.DeploymentTool;
using WPFSharedFiles.Extensions;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonFiles;
using WPFCommonFiles.ProjectEditRate;
using QuestionType = InteropDependencies.PropertiesPanel.QuestionType;

namespace WPFPropertiesPanel.Quiz
{
    public partial interface IQuizInfoViewModel
    {
    }

    /// <summary>
    /// Overrides MoveItems from DragAndDropBaseVM so that drag-and-drop reordering of questions is
    /// routed to the panel.
    /// </summary>
    public class QuizInfoViewModel : DragAndDropBaseVM, IQuizInfoViewModel
    {
		#region Constructors

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException before any
        /// event is subscribed. Markers is already created by its initializer when the
        /// CollectionChanged handler is attached, so HasMarkers is notified on every change to the
        /// list.
        /// </summary>
        public QuizInfoViewModel(IPropertiesPanel propertiesPanel,
            IQuizMediator quizMediator,
            IPropertiesPanelVisualState propertiesPanelVisualStateViewModel,
            IProjectRatesProvider projectRatesProvider,
            ITimelineSelectionState timelineSelectionState,
            IEditorInterop editorGate)
        {
            _propertiesPanel = propertiesPanel ??
                throw new ArgumentNullException("propertiesPanel");
            _quizMediator = quizMediator ??
                throw new ArgumentNullException("quizMediator");
            _propertiesPanelVisualStateViewModel = propertiesPanelVisualStateViewModel ??
                throw new ArgumentNullException("propertiesPanelVisualStateViewModel");
            _timelineSelectionState = timelineSelectionState ??
                throw new ArgumentNullException("timelineSelectionState");
            ProjectRatesProvider = projectRatesProvider ??
                throw new ArgumentNullException("projectRatesProvider");
            _editorGate = editorGate ??
                throw new ArgumentNullException("editorGate");

            _quizMediator.SwitchQuizTabRequested +=
                new EventHandler<SwitchQuizTabEventArgs>(_quizMediator_SwitchQuizTabRequested);
            _quizMediator.AddNewQuestionRequested +=
                _quizMediator_AddNewQuestionRequested;
            Markers.CollectionChanged += delegate { OnPropertyChanged("HasMarkers"); };
            
        }

        /// <summary>
        /// Only sets a flag. The focus it asks for is applied at the end of the next
        /// UpdateQuizProperties call.
        /// </summary>
        void _quizMediator_AddNewQuestionRequested(object sender, EventArgs e)
        {
            IsAddingNewQuestion = true;
        }

        void _quizMediator_SwitchQuizTabRequested(object sender, SwitchQuizTabEventArgs args)
        {
            SwitchQuizTabAndSetFocus(args.QuizTabType);
        }
		#endregion	#region Constructors
		
		#region Public Methods
		
        /// <summary>
        /// Reconciles this view model with a snapshot from the panel in two passes. First, every
        /// question and answer present on both sides is overwritten in place and renumbered. Then
        /// surplus rows are removed from the end or new ones are appended, so existing row objects
        /// are reused rather than recreated. A null argument leaves everything unchanged.
        /// </summary>
        public void UpdateQuizProperties(QuizEventArgs quizArgs)
        {
            if (quizArgs == null)
            {
                return;
            }

            // Update Markers...
            Markers.Clear();
            // The marker list is replaced wholesale, and each change raises CollectionChanged and
            // therefore a HasMarkers notification.
            IListExtension.AddRange(Markers,quizArgs.Markers);

            // (QuizName must be updated before quiz tab is selected and quiz name is focused) ...
            bool bNewQuiz = QuizID != quizArgs.ID;
            // bNewQuiz is computed before QuizID is overwritten. It later decides whether a
            // trailing placeholder, and the row before it, may stay when the panel reports fewer
            // answers.
            QuizID = quizArgs.ID;
            // These setters skip values that have not changed; otherwise they also write the value
            // back to the panel through SetQuizName, SetQuizResults and SetQuizGraded.
            QuizName = quizArgs.QuizName;

            // (QuizResults -visible/enabled- must be updated before quiz tab is selected
            // and quiz name is focused) ...
            QuizResults = quizArgs.Results;

            // (QuizGraded -visible/enabled- must be updated before quiz tab is selected
            // and quiz name is focused) ...
            QuizGraded = quizArgs.Graded;

            // Update existing questions' text first, not quite batch-like,
            // but has to happen before any adding / removing takes place,
            // because this question index loop will fill in all of the
            // existing question's indices
            // (and adding / removing new items might change the questions' index,
            // if we did this after a new question was added):
            int nQuestionsCount = Math.Min(Questions.Count,
                quizArgs.Questions.Count);
            // nQuestionIndex runs across both passes, so appended questions continue the
            // numbering. With 3 existing and 5 incoming questions, this loop assigns 0 to 2 and
            // the new questions get 3 and 4.
            int nQuestionIndex = 0;
            for (int nQuestionCounter = 0; nQuestionCounter < nQuestionsCount; ++nQuestionCounter)
            {
                Question argQuestion =
                    quizArgs.Questions[nQuestionCounter];
                QuizQuestion thisQuestion =
                    Questions[nQuestionCounter];
                // PanelIsCollapsed is not copied for reused questions; the incoming Collapsed
                // value is applied only when a question is first created.
                thisQuestion.SelectedQuestionType = argQuestion.Type;
                thisQuestion.QuestionText = argQuestion.QuestionText;
                thisQuestion.QuestionIndex = nQuestionIndex++;
                thisQuestion.DisplayFeedback = argQuestion.DisplayFeedback;
                thisQuestion.CorrectFeedbackAction = argQuestion.CorrectAction;
                thisQuestion.CorrectFeedback = argQuestion.CorrectFeedback;
                thisQuestion.CorrectUrl = argQuestion.CorrectUrl;
                thisQuestion.CorrectTime = argQuestion.CorrectJumpTime;
                thisQuestion.CorrectMarker = argQuestion.CorrectMarker;
                thisQuestion.CorrectMarkerTime = argQuestion.CorrectMarkerTime;
                thisQuestion.IncorrectFeedbackAction = argQuestion.IncorrectAction;
                thisQuestion.IncorrectFeedback = argQuestion.IncorrectFeedback;
                thisQuestion.IncorrectUrl = argQuestion.IncorrectUrl;
                thisQuestion.IncorrectTime = argQuestion.IncorrectJumpTime;
                thisQuestion.IncorrectMarker = argQuestion.IncorrectMarker;
                thisQuestion.IncorrectMarkerTime = argQuestion.IncorrectMarkerTime;

                // IsQuestionTrue takes the panel's value only for TrueFalse questions; every other
                // type is set to true.
                thisQuestion.IsQuestionTrue =
                    argQuestion.Type == QuestionType.TrueFalse ?
                    argQuestion.IsTrue : true;

                // A null answer list empties the question's rows and skips both
                // EnsureAddAnswerItem and NotifyAllAnswers.
                if (argQuestion.Answers == null)
                {
                    thisQuestion.QuestionAnswers.Clear();
                }
                else
                {
                    // update existing answers
                    // (again, like above with questions, has to happen before
                    // adding/removing new items so the index's don't end up being wrong).
                    int nCount = Math.Min(argQuestion.Answers.Count,
                        thisQuestion.QuestionAnswers.Count);
                    // nIndex carries into the append loop below, where it starts at the number of
                    // rows already updated.
                    int nIndex = 0;
                    for (int nAnswerCounter = 0; nAnswerCounter < nCount; ++nAnswerCounter)
                    {
                        QuestionAnswer argAnswer =
                            argQuestion.Answers[nAnswerCounter];
                        QuestionAnswers thisAnswer =
                            thisQuestion.QuestionAnswers[nAnswerCounter];
                        // IsAddAnswerItem is cleared before AnswerText is assigned because the
                        // AnswerText setter ignores values on a placeholder row, so a reused
                        // placeholder becomes a real answer. The AnswerText and IsCorrect setters
                        // send changed values back to the panel.
                        thisAnswer.IsAddAnswerItem = false;
                        thisAnswer.AnswerText = argAnswer.AnswerText;
                        thisAnswer.IsCorrect = argAnswer.IsCorrect;
                        thisAnswer.AnswerIndex = nIndex++;
                    }
                    // The question has more local rows than the panel has answers. Example: the
                    // panel reports 3 answers and the question shows 4 rows ending in the
                    // placeholder, within GetMaxAnswers, so the first branch keeps every row. With
                    // 5 rows ending in a placeholder that follows a real row, in the same quiz,
                    // the second branch keeps them too. Any other case is trimmed.
                    if (thisQuestion.QuestionAnswers.Count >
                        argQuestion.Answers.Count)
                    {
                        // (Want to leave the AddAnswerItem, if the answer was changed 
                        // (but only if there are an adequate amount of remaining non-add 
                        // answer items).
                        if (thisQuestion.QuestionAnswers.Count ==
                            argQuestion.Answers.Count + 1
                            &&
                            thisQuestion.QuestionAnswers
                                [thisQuestion.QuestionAnswers.Count - 1].IsAddAnswerItem
                            &&
                            thisQuestion.QuestionAnswers.Count <=
                            _propertiesPanel.GetMaxAnswers())
                        {
                            // leave the add answer item
                            // (and do nothing, no changes to remove etc)
                        }
                        else if (thisQuestion.QuestionAnswers.Count ==
                            argQuestion.Answers.Count + 2
                            &&
                            thisQuestion.QuestionAnswers
                                [thisQuestion.QuestionAnswers.Count - 1].
                                IsAddAnswerItem
                            &&
                            !thisQuestion.QuestionAnswers
                                [thisQuestion.QuestionAnswers.Count - 2].
                                IsAddAnswerItem
                            &&
                            !bNewQuiz
                            &&
                            thisQuestion.QuestionAnswers.Count <= _propertiesPanel.GetMaxAnswers())
                        {
                            // leave the add answer item
                            // (and do nothing, no changes to remove etc)
                        }
                        else
                        {
                            // Remove older ones, after updating the existing ones above
                            while (thisQuestion.QuestionAnswers.Count > argQuestion.Answers.Count)
                            {
                                // Removing at the panel's count each time deletes trailing rows
                                // until the counts match. For example, 6 rows against 4 answers
                                // removes index 4 twice.
                                thisQuestion.QuestionAnswers.RemoveAt(argQuestion.Answers.Count);
                            }
                        }
                    }
                    else
                    {
                        // add new ones after existing ones were updated
                        for (int nAnswerCounter = thisQuestion.QuestionAnswers.Count;
                            nAnswerCounter < argQuestion.Answers.Count; ++nAnswerCounter)
                        {
                            // Assignments in the object initializer run the full setters, so
                            // non-empty text and a true IsCorrect are sent to the panel at the new
                            // index.
                            QuestionAnswer argAnswer =
                                argQuestion.Answers[nAnswerCounter];
                            QuestionAnswers thisAnswer =
                                new QuestionAnswers(_propertiesPanel, thisQuestion,
                                nIndex++)
                                {
                                    AnswerText = argAnswer.AnswerText,
                                    IsCorrect = argAnswer.IsCorrect
                                };
                            thisQuestion.QuestionAnswers.Add(thisAnswer);
                        }
                    }
                    // Runs after both the trim and the append paths, so the placeholder is
                    // requested whichever path was taken. Every row then recomputes its
                    // visibility.
                    thisQuestion.EnsureAddAnswerItem();
                    thisQuestion.NotifyAllAnswers();
                }
            }

            if (Questions.Count > quizArgs.Questions.Count)
            {
                while (Questions.Count > quizArgs.Questions.Count)
                {
                    // Repeated RemoveAt at the incoming count drops questions from the end and
                    // keeps the leading ones updated above.
                    Questions.RemoveAt(quizArgs.Questions.Count);
                }
            }
            else if (Questions.Count < quizArgs.Questions.Count)
            {
                // add remaining questions
                for (int nQuestionCounter = Questions.Count;
                    nQuestionCounter < quizArgs.Questions.Count;
                    ++nQuestionCounter)
                {
                    Question argQuestion =
                        quizArgs.Questions[nQuestionCounter];
                    // New questions get the next QuestionIndex and, unlike reused ones, take
                    // PanelIsCollapsed from the incoming Collapsed value.
                    QuizQuestion newQuestion =
                        new QuizQuestion(_propertiesPanel, this,
                            nQuestionIndex++)
                        {
                            SelectedQuestionType = argQuestion.Type,
                            QuestionText = argQuestion.QuestionText,
                            PanelIsCollapsed = argQuestion.Collapsed,
                            DisplayFeedback = argQuestion.DisplayFeedback,
                            CorrectFeedback = argQuestion.CorrectFeedback,
                            CorrectFeedbackAction = argQuestion.CorrectAction,
                            CorrectUrl = argQuestion.CorrectUrl,
                            CorrectTime = argQuestion.CorrectJumpTime,
                            CorrectMarker = argQuestion.CorrectMarker,
                            CorrectMarkerTime = argQuestion.CorrectMarkerTime,
                            IncorrectFeedbackAction = argQuestion.IncorrectAction,
                            IncorrectFeedback = argQuestion.IncorrectFeedback,
                            IncorrectUrl = argQuestion.IncorrectUrl,
                            IncorrectTime = argQuestion.IncorrectJumpTime,
                            IncorrectMarker = argQuestion.IncorrectMarker,
                            IncorrectMarkerTime = argQuestion.IncorrectMarkerTime
                        };
                    newQuestion.IsQuestionTrue =
                        argQuestion.Type == QuestionType.TrueFalse ?
                        argQuestion.IsTrue : true;

                    // A question with null answers is added with no answer rows.
                    if (argQuestion.Answers == null)
                    {
                        newQuestion.QuestionAnswers.Clear();
                    }
                    else
                    {
                        // Answer rows are built in a separate collection bound to newQuestion and
                        // added in one AddRange call, before the question itself joins Questions.
                        ObservableCollection<QuestionAnswers> newAnswerCollection =
                            new ObservableCollection<QuestionAnswers>();
                        int nIndex = 0;
                        foreach (QuestionAnswer argAnswer in argQuestion.Answers)
                        {
                            QuestionAnswers thisAnswer =
                                new QuestionAnswers(_propertiesPanel, newQuestion,
                                nIndex++)
                                {
                                    AnswerText = argAnswer.AnswerText,
                                    IsCorrect = argAnswer.IsCorrect
                                };
                            newAnswerCollection.Add(thisAnswer);
                        }


                        newQuestion.QuestionAnswers.Clear();
                        newQuestion.QuestionAnswers.AddRange(newAnswerCollection);
                        // New questions are not sent NotifyAllAnswers here; the NotifyAllQuestions
                        // call at the end runs UpdateQuestion on them along with the reused ones.
                        newQuestion.EnsureAddAnswerItem();
                    }
                    Questions.Add(newQuestion);
                }
            }

            // New questions are appended at the end, so the last one gets text focus when an add
            // was requested. The flag is cleared even when there are no questions, so each request
            // is consumed by exactly one reconciliation.
            if (IsAddingNewQuestion &&
                Questions.Count >= 1)
            {
                Questions[Questions.Count - 1].IsQuestionTextFocused = true;
            }
            IsAddingNewQuestion = false;

            // Every question, reused or new, is asked to refresh through UpdateQuestion.
            NotifyAllQuestions();
        }

        private void SwitchQuizTabAndSetFocus(QuizTabType quizTabType)
        {
            // Options selects tab 0 and focuses the quiz name; Questions selects tab 1; any other
            // value keeps the current tab. The panel is opened in every case.
            switch (quizTabType)
            {
                case QuizTabType.Options:
                    SelectedQuizTabIndex = 0;
                    IsQuizNameFocused = true;
                    break;
                case QuizTabType.Questions:
                    SelectedQuizTabIndex = 1;
                    break;
            }

            _propertiesPanelVisualStateViewModel.IsPanelOpen = true;
        }
        #endregion	#region Public Methods
        #region Public Properties

        public IProjectRatesProvider ProjectRatesProvider { get; }

        /// <summary>
        /// Filled only by UpdateQuizProperties; HasMarkers reports whether the list has any items.
        /// </summary>
        public ObservableCollection<Marker> Markers { get; } = [];

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IQuizMediator _quizMediator;
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualStateViewModel;
        private ITimelineSelectionState _timelineSelectionState;
        private readonly IEditorInterop _editorGate;

        /// <summary>
        /// UpdateQuizProperties sets each question's QuestionIndex to its position in this
        /// collection.
        /// </summary>
        public ObservableCollection<QuizQuestion> Questions { get; } =  [];

        public bool HasMarkers
        {
            get
            {
                return Markers.Any();
            }
        }

        /// <summary>
        /// Set by AddQuestion or by the mediator's add request, and cleared at the end of
        /// UpdateQuizProperties.
        /// </summary>
        private bool _IsAddingNewQuestion;
        public bool IsAddingNewQuestion
        {
            get { return _IsAddingNewQuestion; }
            set { SetProperty(ref _IsAddingNewQuestion, value); }
        }

        private int _SelectedQuizTabIndex;
        public int SelectedQuizTabIndex
        {
            get 
            { 
                return _SelectedQuizTabIndex; 
            }
            set 
            {
                SetProperty(ref _SelectedQuizTabIndex, value);
            }
        }

        private bool _IsQuizNameFocused;
        public bool IsQuizNameFocused
        {
            get { return _IsQuizNameFocused; }
            set { SetProperty(ref _IsQuizNameFocused, value); }
        }

        /// <summary>
        /// Cached in a static field shared by all instances. Zero means not yet fetched, so the
        /// panel is asked again while it returns 0.
        /// </summary>
        private static int _MaxAnswers = 0;
        public int MaxAnswers
        {
            get 
            { 
                if (_MaxAnswers > 0)
                {
                    return _MaxAnswers;
                }
                _MaxAnswers = _propertiesPanel.GetMaxAnswers();
                return _MaxAnswers;
            }
        }

        private long _QuizID;
        public long QuizID
        {
            get { return _QuizID; }
            set { SetProperty(ref _QuizID, value); }
        }

        private string _QuizName;
        public string QuizName
        {
            get { return _QuizName; }
            set
            {
                if (_QuizName == value)
                {
                    return;
                }
                _QuizName = value;
                _propertiesPanel.SetQuizName(_QuizName);
                OnPropertyChanged("QuizName");
            }
        }

        /// <summary>
        /// Same static caching as MaxAnswers, with zero meaning not yet fetched.
        /// </summary>
        private static int _nMaxQuizNameLength = 0;
        public int MaxQuizNameLength
        {
            get
            {
                if (_nMaxQuizNameLength > 0)
                {
                    return _nMaxQuizNameLength;
                }
                _nMaxQuizNameLength =
                    _propertiesPanel.GetMaxQuizTextLength();
                return _nMaxQuizNameLength;
            }
        }

        private bool _QuizResults;
        public bool QuizResults
        {
            get { return _QuizResults; }
            set 
            { 
                if (_QuizResults == value)
                {
                    return;
                }
                _QuizResults = value; 
                _propertiesPanel.SetQuizResults(_QuizResults); 
                OnPropertyChanged("QuizResults"); 
            }
        }

        private bool _QuizGraded;
        public bool QuizGraded
        {
            get { return _QuizGraded; }
            set
            {
                if (_QuizGraded == value)
                {
                    return;
                }
                _QuizGraded = value;
                // The panel is updated before the answers are notified, because each answer's
                // RadioButtonVisibility reads IsQuizGraded from the panel rather than from this
                // property.
                _propertiesPanel.SetQuizGraded(_QuizGraded);
                OnPropertyChanged("QuizGraded");
                if (Questions != null)
                {
                    foreach (QuizQuestion thisQuestion in Questions)
                    {
                        // Answers also depend on quiz being graded, for correct/incorrect RadioButtonVisibility
                        thisQuestion.NotifyAllAnswers();
                    }
                }
                OnPropertyChanged("RadioButtonVisibility");
            }
        }

        /// <summary>
        /// Called after reconciliation, adding and moving so that each question raises its computed
        /// properties again.
        /// </summary>
        public void NotifyAllQuestions()
        {
            foreach (QuizQuestion thisQuestion in Questions)
            {
                thisQuestion.UpdateQuestion();
            }
        }
        #endregion	#region Public Properties

        #region AddQuestionCommand Property

        private RelayCommand _AddQuestionCommand;
        public ICommand AddQuestionCommand
        {
            get
            {
                return _AddQuestionCommand ??
                    (_AddQuestionCommand =
                    new RelayCommand(() => AddQuestion(), () => true));
            }
        }

        /// <summary>
        /// Adds nothing to Questions itself. The panel creates the question, and the row appears
        /// only when UpdateQuizProperties next runs, which also uses the flag set here to focus it.
        /// </summary>
        protected virtual void AddQuestion()
        {
            IsAddingNewQuestion = true;
            _propertiesPanel.AddQuizQuestion();
            NotifyAllQuestions();
        }
        #endregion

        #region PreviewQuizCommand Property

        protected bool CanPreviewQuiz
        {
            get
            {
                // Preview stays disabled while the quiz has no questions.
                return Questions.Count > 0;
            }
        }

        private RelayCommand _PreviewQuizCommand;
        public ICommand PreviewQuizCommand
        {
            get
            {
                return _PreviewQuizCommand ??
                    (_PreviewQuizCommand =
                    new RelayCommand(() => PreviewQuiz(), () => CanPreviewQuiz));
            }
        }

        protected virtual void PreviewQuiz()
        {
            _editorGate.PreviewQuiz();
        }
        #endregion

        #region MoveItems Drag & Drop Reorder

        public override void MoveItems(int nOldIndex, int nNewIndex)
        {
            // Out-of-range indices and a move onto the same position are ignored. Only the panel's
            // question order changes here; Questions keeps its order until the next
            // UpdateQuizProperties rewrites the rows in place by index.
            if (nOldIndex < 0 || 
                nOldIndex >= Questions.Count ||
                nNewIndex < 0 ||
                nNewIndex >= Questions.Count || 
                nOldIndex == nNewIndex)
            {
                return;
            }

            // Move question Xml Node index first, then refresh the view model's questions
            _propertiesPanel.MoveQuestionIndex(nOldIndex, nNewIndex);
            NotifyAllQuestions();
        }
        #endregion

        /// <summary>
        /// Updates the ui with the latest interop data when quizzing is enabled and a quiz is selected.
        /// </summary>
        public void UpdateUI()
        {
            if (!DeploymentSwitches.IsQuizzingEnabled() ||
                !_timelineSelectionState.AnyQuizSelected)
            {
                return;
            }

            // Selection properties are refreshed whenever the panel returns them, even when
            // several quizzes are selected.
            QuizSelectionArgs quizSelectionArgs = _propertiesPanel.
                GetQuizSelectionArgs();
            if (quizSelectionArgs != null)
            {
                _timelineSelectionState.UpdateQuizSelectionProperties(quizSelectionArgs);
            }
            // Quiz details are loaded only when a single quiz is selected; a null QuizEventArgs is
            // ignored by UpdateQuizProperties.
            if (_timelineSelectionState.SingleQuizSelected)
            {
                QuizEventArgs quizArgs = _propertiesPanel.GetQuizEventArgs();
                UpdateQuizProperties(quizArgs);
            }
        }
    }

}
