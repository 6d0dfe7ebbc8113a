using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.Quiz
{
    /// <summary>
    /// Class defining a quiz question which has a list of answers
    /// </summary>
    [DebuggerDisplay("Q: {QuestionText}; Answers = {QuestionAnswers.Count}")]
    public class QuizQuestion : DragAndDropBaseVM
    {
        /// <summary>
        /// Every edit is pushed to this panel by QuestionIndex, so the index must match the
        /// question's current position there.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private QuizInfoViewModel _quizInfoViewModel;

        /// <summary>
        /// index value for this quiz question
        /// </summary>
        public int QuestionIndex { get; set; }

        /// <summary>
        /// member of the list of answers for this quiz question
        /// </summary>
        public ObservableCollection<QuestionAnswers> QuestionAnswers { get; } = [];

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public QuizQuestion(IPropertiesPanel propertiesPanel, QuizInfoViewModel quizVM, int nQuestionIndex)
        {
            _propertiesPanel = propertiesPanel;
            _quizInfoViewModel = quizVM;
            QuestionIndex = nQuestionIndex;
        }
        #endregion  // Constructors

        #region IsQuestionTextFocused

        private bool _IsQuestionTextFocused;

        /// <summary>
        /// Get/set the focus on properties text box
        /// </summary>
        public bool IsQuestionTextFocused
        {
            get => _IsQuestionTextFocused;
            set => SetProperty(ref _IsQuestionTextFocused, value);
        }
        #endregion IsQuestionTextFocused
        #region MaxQuestionTextLength

        /// <summary>
        /// Static, so one value is shared by all questions. It is fetched on the first read that
        /// finds no positive value. A zero or negative result is asked for again on every read.
        /// </summary>
        static int _nMaxQuestionTextLength;

        /// <summary>
        /// gets the maximum number of characters that can be included in the question text
        /// </summary>
        public int MaxQuestionTextLength
        {
            get
            {
                if (_nMaxQuestionTextLength > 0)
                    return _nMaxQuestionTextLength;
                _nMaxQuestionTextLength = _propertiesPanel.GetMaxQuestionTextLength();
                return _nMaxQuestionTextLength;
            }
        }

        #endregion // MaxQuestionTextLength

        #region QuestionTitle

        /// <summary>
        /// Gets the header for a given Quiz Question
        /// </summary>
        public string QuestionTitle => QuestionText;

        #endregion // QuestionTitle

        #region DeleteQuizQuestion

        /// <summary>
        /// Only the panel is told, by index. This object does not remove itself from the question
        /// list.
        /// </summary>
        private void DeleteQuizQuestion()
        {
            _propertiesPanel.DeleteQuizQuestion(QuestionIndex);
        }

        private ICommand _DeleteQuizQuestionCommand;

        /// <summary>
        /// Delete a quiz question from collection of questions.
        /// </summary>
        public ICommand DeleteQuizQuestionCommand
        {
            get
            {
                // Created on first read and reused, so bindings always get the same command
                // instance.
                return _DeleteQuizQuestionCommand ?? (_DeleteQuizQuestionCommand = new RelayCommand(
                           DeleteQuizQuestion,
                           () => true));
            }
        }
        #endregion // DeleteQuizQuestion

        #region CollapseQuizQuestionPanel

        bool _PanelIsCollapsed;
        /// <summary>
        /// Gets or sets whether the panel for this Quiz Question should be collapsed or not
        /// </summary>
        public bool PanelIsCollapsed
        {
            get => _PanelIsCollapsed;
            set
            {
                // The panel is called only on a real change, which avoids redundant calls and
                // notification loops from two-way bindings.
                if (_PanelIsCollapsed != value)
                {
                    _PanelIsCollapsed = value;
                    // The panel is updated before change notification, so handlers of the
                    // notification see the stored state.
                    _propertiesPanel.ChangeQuestionIsCollapsed(QuestionIndex, _PanelIsCollapsed);
                    OnPropertyChanged("PanelIsCollapsed");
                }
            }
        }

        void CollapseQuizQuestionPanel()
        {
            // Toggles through the property setter so the panel is told about the new state.
            PanelIsCollapsed = !PanelIsCollapsed;
        }
        private ICommand _CollapseQuizQuestionPanelCommand;

        /// <summary>
        /// Change the expanded / collapsed state of this quiz question
        /// </summary>
        public ICommand CollapseQuizQuestionPanelCommand
        {
            get
            {
                return _CollapseQuizQuestionPanelCommand ?? (_CollapseQuizQuestionPanelCommand = new RelayCommand(
                           CollapseQuizQuestionPanel,
                           () => true));
            }
        }

        #endregion // CollapseQuizQuestionPanel

        #region MoveQuestionUp

        /// <summary>
        /// Gets or sets if Move Up button is visible based on move possible
        /// </summary>
        public bool CanMoveQuestionUp => QuestionIndex > 0;

        /// <summary>
        /// move the quiz question index in the collection of questions.
        /// </summary>
        protected void MoveQuestionUp()
        {
            // Swaps with the previous question. All questions are then notified because the
            // indices of both swapped questions change, and so do their move flags.
            _propertiesPanel.SwapQuestionIndex(QuestionIndex, QuestionIndex - 1);
            _quizInfoViewModel.NotifyAllQuestions();
        }

        private ICommand _MoveQuestionUpCommand;

        /// <summary>
        /// move the quiz question index in the collection of questions.
        /// </summary>
        public ICommand MoveQuestionUpCommand
        {
            get
            {
                // Can-execute follows CanMoveQuestionUp, so the first question (index 0) cannot
                // move up.
                return _MoveQuestionUpCommand ?? (_MoveQuestionUpCommand = new RelayCommand(
                           () => MoveQuestionUp(),
                           () => CanMoveQuestionUp));
            }
        }
        #endregion // MoveQuestionUp

        #region MoveQuestionDown

        /// <summary>
        /// Gets or sets if Move Down button is visible based on move possible
        /// </summary>
        public bool CanMoveQuestionDown => QuestionIndex + 1 < _quizInfoViewModel.Questions.Count;

        /// <summary>
        /// move the quiz question index in the collection of questions.
        /// </summary>
        protected void MoveQuestionDown()
        {
            // Swaps with the next question. CanMoveQuestionDown keeps the last question from
            // asking for an index equal to Count.
            _propertiesPanel.SwapQuestionIndex(QuestionIndex, QuestionIndex + 1);
            _quizInfoViewModel.NotifyAllQuestions();
        }

        private ICommand _MoveQuestionDownCommand;

        /// <summary>
        /// move the quiz question index in the collection of questions.
        /// </summary>
        public ICommand MoveQuestionDownCommand
        {
            get
            {
                return _MoveQuestionDownCommand ?? (_MoveQuestionDownCommand = new RelayCommand(
                           () => MoveQuestionDown(),
                           () => CanMoveQuestionDown));
            }
        }
        #endregion // MoveQuestionDown

        #region HasMultipleQuestions

        /// <summary>
        /// Gets or sets whether this question is one of multiple questions
        /// Used for determining the visibility of move up / down controls, they are not visible if there are (0 || 1) questions)
        /// </summary>
        public bool HasMultipleQuestions => _quizInfoViewModel.Questions.Count > 1;

        #endregion // HasMultipleQuestions

        #region QuestionTypes

        /// <summary>
        /// Get the possible question types
        /// </summary>
        public ObservableCollection<QuestionType> QuestionTypes => [
                                                                       QuestionType.MultipleChoice,
                                                                       QuestionType.FillInTheBlanks,
                                                                       QuestionType.ShortAnswer,
                                                                       QuestionType.TrueFalse,
                                                                   ];

        #endregion // QuestionTypes

        #region SelectedQuestionType

        QuestionType _SelectedQuestionType;
        /// <summary>
        /// Gets or sets the selected Question Type to use
        /// </summary>
        public QuestionType SelectedQuestionType
        {
            get => _SelectedQuestionType;
            set
            {
                // Changing the type clears the answers, keeping at most the first answer and the
                // add-answer item.
                if (_SelectedQuestionType != value)
                {
                    _SelectedQuestionType = value;
                    // The panel gets the new type before the answers are pruned locally.
                    _propertiesPanel.ChangeQuestionType(QuestionIndex, _SelectedQuestionType);
                    if (QuestionAnswers != null)
                        for (int nIndex = QuestionAnswers.Count - 1; nIndex >= 0; nIndex--)
                        {
                            bool bRemove = true;
                            // Index 0 survives only if it still has default text. The last item
                            // survives only if it is the add-answer item. Example: four answers
                            // whose first has default text and whose last is the add item leave
                            // two entries.
                            if (nIndex == 0 && QuestionAnswers[0].HasDefaultAnswerText)
                                bRemove = false;
                            else if (nIndex == QuestionAnswers.Count - 1 && QuestionAnswers[nIndex].IsAddAnswerItem)
                                bRemove = false;

                            if (bRemove)
                                RemoveIndex(nIndex);
                        }
                    // The type flags and IsGradeable derive from the type, so they are raised too.
                    OnPropertyChanged("SelectedQuestionType");
                    OnPropertyChanged("IsMCQuestion");
                    OnPropertyChanged("IsFITBQuestion");
                    OnPropertyChanged("IsTFQuestion");
                    OnPropertyChanged("IsGradeable");
                }
            }
        }
        #endregion // SelectedQuestionType

        #region IsMCQuestion

        /// <summary>
        /// Get if this question is a multiple choice question
        /// </summary>
        public bool IsMCQuestion => SelectedQuestionType == QuestionType.MultipleChoice;

        #endregion // IsMCQuestion

        #region IsFITBQuestion

        /// <summary>
        /// Get if this question is a fill in the blank question
        /// </summary>
        public bool IsFITBQuestion => SelectedQuestionType == QuestionType.FillInTheBlanks;

        #endregion // IsFITBQuestion

        #region IsTFQuestion

        /// <summary>
        /// Get if this question is a true false question
        /// </summary>
        public bool IsTFQuestion => SelectedQuestionType == QuestionType.TrueFalse;

        #endregion // IsTFQuestion

        #region IsGradeable

        /// <summary>
        /// Gets if the question is gradeable or not. Gradeable questions are MC/FITB/TF.
        /// Non-gradeable questions are short answer, mathematical question, and numeric question.
        /// </summary>
        public bool IsGradeable => IsMCQuestion || IsFITBQuestion || IsTFQuestion;

        #endregion // IsGradeable

        #region QuestionText

        string _QuestionText;
        /// <summary>
        /// Gets or sets the question text for this quiz question
        /// </summary>
        public string QuestionText
        {
            get => _QuestionText;
            set
            {
                if (_QuestionText != value)
                {
                    _QuestionText = value;
                    // QuestionTitle is the same text, so both names are raised.
                    _propertiesPanel.ChangeQuestionText(QuestionIndex, _QuestionText);
                    OnPropertyChanged("QuestionText");
                    OnPropertyChanged("QuestionTitle");
                }
            }
        }
        #endregion // QuestionText

        #region DisplayFeedback

        bool _DisplayFeedback;
        /// <summary>
        /// Gets or sets if feedback displays with this question or not
        /// </summary>
        public bool DisplayFeedback
        {
            get => _DisplayFeedback;
            set
            {
                if (_DisplayFeedback != value)
                {
                    _DisplayFeedback = value;
                    _propertiesPanel.ChangeQuestionDisplaysFeedback(QuestionIndex, _DisplayFeedback);
                    OnPropertyChanged("DisplayFeedback");
                }
            }
        }
        #endregion // DisplayFeedback

        #region CorrectFeedback

        string _CorrectFeedback;

        /// <summary>
        /// Gets or sets the feedback displayed when the answer is correct
        /// </summary>
        public string CorrectFeedback
        {
            get => _CorrectFeedback;
            set
            {
                if (_CorrectFeedback != value)
                {
                    _CorrectFeedback = value;
                    // True selects the correct-answer feedback. The incorrect setters pass false
                    // to the same panel calls.
                    _propertiesPanel.ChangeQuestionFeedbackText(QuestionIndex, true, _CorrectFeedback);
                    OnPropertyChanged("CorrectFeedback");
                }
            }
        }
        #endregion // CorrectFeedback
        #region CorrectFeedbackActionTypes

        /// <summary>
        /// Gets the possible actions available to the correct feedback action
        /// </summary>
        public ObservableCollection<FeedbackActionType> FeedbackActionTypes => [
                                                                                   FeedbackActionType.ContinueContent,
                                                                                   FeedbackActionType.GoToUrl,
                                                                                   FeedbackActionType.JumpMarker,
                                                                                   FeedbackActionType.JumpTimeline];
        #endregion CorrectFeedbackActionTypes
        #region CorrectFeedbackAction

        FeedbackActionType _CorrectFeedbackAction;
        /// <summary>
        /// Gets or sets the action to use when the answer is correct
        /// </summary>
        public FeedbackActionType CorrectFeedbackAction
        {
            get => _CorrectFeedbackAction;
            set
            {
                if (_CorrectFeedbackAction != value)
                {
                    _CorrectFeedbackAction = value;
                    _propertiesPanel.ChangeQuestionFeedbackAction(QuestionIndex, true, _CorrectFeedbackAction);
                    // The four Is flags derive from the action, so the editor for the chosen
                    // action is shown and the others hidden.
                    OnPropertyChanged("CorrectFeedbackAction");
                    OnPropertyChanged("CorrectFeedbackIsContinue");
                    OnPropertyChanged("CorrectFeedbackIsGoToUrl");
                    OnPropertyChanged("CorrectFeedbackIsJumpToTime");
                    OnPropertyChanged("CorrectFeedbackIsJumpToMarker");
                }
            }
        }

        /// <summary>
        /// Gets if the CorrectFeedbackAction is FeedbackActionType.ContinueContent
        /// </summary>
        public bool CorrectFeedbackIsContinue => CorrectFeedbackAction == FeedbackActionType.ContinueContent;

        /// <summary>
        /// Gets if the CorrectFeedbackAction is FeedbackActionType.GoToUrl
        /// </summary>
        public bool CorrectFeedbackIsGoToUrl => CorrectFeedbackAction == FeedbackActionType.GoToUrl;

        /// <summary>
        /// Gets if the CorrectFeedbackAction is FeedbackActionType.JumpToTime
        /// </summary>
        public bool CorrectFeedbackIsJumpToTime => CorrectFeedbackAction == FeedbackActionType.JumpTimeline;

        /// <summary>
        /// Gets if the CorrectFeedbackAction is FeedbackActionType.JumpToMarker
        /// </summary>
        public bool CorrectFeedbackIsJumpToMarker => CorrectFeedbackAction == FeedbackActionType.JumpMarker;

        #endregion // CorrectFeedbackAction
        #region CorrectUrl

        string _CorrectUrl;
        /// <summary>
        /// Gets or sets the url used if the answer selected is correct and the correct action is to go to a url
        /// </summary>
        public string CorrectUrl
        {
            get => _CorrectUrl;
            set
            {
                if (_CorrectUrl != value)
                {
                    _CorrectUrl = value;
                    _propertiesPanel.ChangeQuestionFeedbackUrl(QuestionIndex, true, _CorrectUrl);
                    OnPropertyChanged("CorrectUrl");
                }
            }
        }
        #endregion // CorrectUrl
        #region CorrectTime

        double _CorrectTime;
        /// <summary>
        /// Gets or sets the time used if the answer selected is correct and the correct action is to navigate to anew time
        /// </summary>
        public double CorrectTime
        {
            get => _CorrectTime;
            set
            {
                // Exact double comparison, so any different value, however small the difference,
                // is sent to the panel.
                if (_CorrectTime != value)
                {
                    _CorrectTime = value;
                    _propertiesPanel.ChangeQuestionFeedbackJumpTime(QuestionIndex, true, _CorrectTime);
                    OnPropertyChanged("CorrectTime");
                }
            }
        }
        #endregion // CorrectTime
        #region CorrectMarker

        Marker _CorrectMarker;
        /// <summary>
        /// Gets or sets the CorrectMarker used if the answer selected is correct and the correct action is to navigate to a new marker
        /// </summary>
        public Marker CorrectMarker
        {
            get => _CorrectMarker;
            set
            {
                if (_CorrectMarker != value)
                {
                    _CorrectMarker = value;
                    // Clearing the marker sends a null identifier to the panel.
                    _propertiesPanel.ChangeQuestionFeedbackMarkerId(QuestionIndex, true,
                        _CorrectMarker?.MarkerIdentifier);
                    OnPropertyChanged("CorrectMarker");
                }
            }
        }
        long _CorrectMarkerTime;
        /// <summary>
        /// Time of the marker when the question's CorrectMarker is selected
        /// </summary>
        public long CorrectMarkerTime
        {
            get => _CorrectMarkerTime;
            // Kept only in this view model and never sent to the panel.
            set => SetProperty(ref _CorrectMarkerTime, value);
        }
        #endregion // CorrectMarker
        #region IncorrectFeedback

        string _IncorrectFeedback;
        /// <summary>
        /// Gets or sets the Incorrect Feedback for this question
        /// </summary>
        public string IncorrectFeedback
        {
            get => _IncorrectFeedback;
            set
            {
                if (_IncorrectFeedback != value)
                {
                    _IncorrectFeedback = value;
                    _propertiesPanel.ChangeQuestionFeedbackText(QuestionIndex, false, _IncorrectFeedback);
                    OnPropertyChanged("IncorrectFeedback");
                }
            }
        }
        #endregion // IncorrectFeedback
        #region IncorrectFeedbackAction

        FeedbackActionType _IncorrectFeedbackAction;
        /// <summary>
        /// Gets or sets the action to use when the question is answered incorrectly
        /// </summary>
        public FeedbackActionType IncorrectFeedbackAction
        {
            get => _IncorrectFeedbackAction;
            set
            {
                if (_IncorrectFeedbackAction != value)
                {
                    _IncorrectFeedbackAction = value;
                    _propertiesPanel.ChangeQuestionFeedbackAction(QuestionIndex, false, _IncorrectFeedbackAction);
                    OnPropertyChanged("IncorrectFeedbackAction");
                    OnPropertyChanged("IncorrectFeedbackIsContinue");
                    OnPropertyChanged("IncorrectFeedbackIsGoToUrl");
                    OnPropertyChanged("IncorrectFeedbackIsJumpToTime");
                    OnPropertyChanged("IncorrectFeedbackIsJumpToMarker");
                }
            }
        }

        /// <summary>
        /// Gets if the IncorrectFeedbackAction is FeedbackActionType.ContinueContent
        /// </summary>
        public bool IncorrectFeedbackIsContinue => IncorrectFeedbackAction == FeedbackActionType.ContinueContent;

        /// <summary>
        /// Gets if the IncorrectFeedbackAction is FeedbackActionType.GoToUrl
        /// </summary>
        public bool IncorrectFeedbackIsGoToUrl => IncorrectFeedbackAction == FeedbackActionType.GoToUrl;

        /// <summary>
        /// Gets if the IncorrectFeedbackAction is FeedbackActionType.JumpToTime
        /// </summary>
        public bool IncorrectFeedbackIsJumpToTime => IncorrectFeedbackAction == FeedbackActionType.JumpTimeline;

        /// <summary>
        /// Gets if the IncorrectFeedbackAction is FeedbackActionType.JumpToMarker
        /// </summary>
        public bool IncorrectFeedbackIsJumpToMarker => IncorrectFeedbackAction == FeedbackActionType.JumpMarker;

        #endregion // IncorrectFeedbackAction
        #region IncorrectUrl

        string _IncorrectUrl;
        /// <summary>
        /// Gets or sets the url to use when the question is answered incorrectly and the action is set to FeedbackAction.GoToUrl
        /// </summary>
        public string IncorrectUrl
        {
            get => _IncorrectUrl;
            set
            {
                if (_IncorrectUrl != value)
                {
                    _IncorrectUrl = value;
                    _propertiesPanel.ChangeQuestionFeedbackUrl(QuestionIndex, false, _IncorrectUrl);
                    OnPropertyChanged("IncorrectUrl");
                }
            }
        }
        #endregion // IncorrectUrl
        #region IncorrectTime

        double _IncorrectTime;
        /// <summary>
        /// Gets or sets the time to use when the question is answered incorrectly and the action is set to FeedbackAction.JumpToTime
        /// </summary>
        public double IncorrectTime
        {
            get => _IncorrectTime;
            set
            {
                if (_IncorrectTime != value)
                {
                    _IncorrectTime = value;
                    _propertiesPanel.ChangeQuestionFeedbackJumpTime(QuestionIndex, false, _IncorrectTime);
                    OnPropertyChanged("IncorrectTime");
                }
            }
        }
        #endregion // IncorrectTime
        #region IncorrectMarker

        Marker _IncorrectMarker;
        /// <summary>
        /// Gets or sets the marker to use when the question is answered incorrectly and the action is set to FeedbackAction.JumpToMarker
        /// </summary>
        public Marker IncorrectMarker
        {
            get => _IncorrectMarker;
            set
            {
                if (_IncorrectMarker != value)
                {
                    _IncorrectMarker = value;
                    _propertiesPanel.ChangeQuestionFeedbackMarkerId(QuestionIndex, false,
                        _IncorrectMarker?.MarkerIdentifier);
                    OnPropertyChanged("IncorrectMarker");
                }
            }
        }

        long _IncorrectMarkerTime;
        /// <summary>
        /// Time of the marker when the question's IncorrectMarker is selected
        /// </summary>
        public long IncorrectMarkerTime
        {
            get => _IncorrectMarkerTime;
            set => SetProperty(ref _IncorrectMarkerTime, value);
        }
        #endregion // IncorrectMarker
        #region IsQuestionTrue

        /// <summary>
        /// Starts true. The panel is told only when the value changes, so this initial value is
        /// never sent from here.
        /// </summary>
        bool _IsQuestionTrue = true;

        /// <summary>
        /// Gets or sets if the answer is true or not
        /// </summary>
        public bool IsQuestionTrue
        {
            get => _IsQuestionTrue;
            set
            {
                if (_IsQuestionTrue != value)
                {
                    _IsQuestionTrue = value;
                    // The new value is stored as the question's correct answer.
                    _propertiesPanel.SetQuizCorrectAnswer(QuestionIndex, value);
                    OnPropertyChanged("IsQuestionTrue");
                }
            }
        }
        #endregion // IsQuestionTrue

        #region Utility Methods
        /// <summary>
        /// If the _AddAnswerItem is not in the collection of answers, add it
        /// </summary>
        public void EnsureAddAnswerItem()
        {
            bool bFoundAddAnswer = false;
            
           // When the answer count has reached MaxAnswers, no add item is created. An existing add
           // item's index is not updated either.
           if (QuestionAnswers.Count >= _quizInfoViewModel.MaxAnswers)
                return;

            foreach (var answer in QuestionAnswers)
            {
                if (answer.IsAddAnswerItem)
                {
                    // Assumes the add item sits last, so it takes index Count - 1.
                    answer.AnswerIndex = QuestionAnswers.Count - 1;
                    bFoundAddAnswer = true;
                    break;
                }
            }

            if (bFoundAddAnswer == false)
            {
                // The new item gets index Count before it is added, so it ends up last, matching
                // its position.
                var addAnswer = new QuestionAnswers(_propertiesPanel, this, QuestionAnswers.Count)
                {
                    IsAddAnswerItem = true
                };
                QuestionAnswers.Add(addAnswer);
            }
        }
        /// <summary>
        /// Notify the list of answers of any changes
        /// </summary>
        public void NotifyAllAnswers()
        {
            foreach (var answer in QuestionAnswers)
            {
                answer.UpdateAnswer();
            }
        }

        /// <summary>
        /// remove the answer at the specific index
        /// </summary>
        public void RemoveIndex(int nIndex)
        {
            // Out-of-range indices are ignored without error.
            if (nIndex < 0 || nIndex >= QuestionAnswers.Count)
                return;

            QuestionAnswers.RemoveAt(nIndex);
            // The remaining answers are refreshed because their positions have shifted.
            NotifyAllAnswers();
        }

        /// <summary>
        /// Fires off updates to properties that update when another question has changed
        /// </summary>
        public void UpdateQuestion()
        {
            // Called when another question changes, since these values depend on the question
            // count and on this question's position.
            OnPropertyChanged("MoveQuestionUpCommand");
            OnPropertyChanged("MoveQuestionDownCommand");
            OnPropertyChanged("HasMultipleQuestions");
        }

        /// <summary>
        /// Remove the correct flag from all answers
        /// </summary>
        public void RemoveCorrectFromAnswers()
        {
            if (QuestionAnswers != null)
                foreach (var answer in QuestionAnswers)
                {
                    answer.IsCorrect = false;
                }
        }

        #endregion // Utility Methods

        /// <summary>
        /// Called by the pen drag behaviour with answer positions. Both indices must be inside the
        /// answer list, and equal indices do nothing. The panel performs the move, then every
        /// question is refreshed.
        /// </summary>
        public override void MoveItems(int nOldIndex, int nNewIndex)
        {
            if (nOldIndex < 0 ||
                nOldIndex >= QuestionAnswers.Count ||
                nNewIndex < 0 ||
                nNewIndex >= QuestionAnswers.Count ||
                nOldIndex == nNewIndex)
                return; // not valid case to move items.

            _propertiesPanel.MoveQuizAnswerIndex(QuestionIndex, nOldIndex, nNewIndex);
            _quizInfoViewModel.NotifyAllQuestions();
        }
    }
}
