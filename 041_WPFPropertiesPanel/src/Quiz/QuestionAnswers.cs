/*
 * Backs one answer row of a quiz question: it holds the row's text, correct flag and zero-based
 * position, and forwards each edit to the properties panel using the owning question's
 * QuestionIndex and its own AnswerIndex. A row flagged IsAddAnswerItem is the trailing
 * placeholder; it ignores text assignments until AnswerTextChangedCommand turns it into a real
 * answer and asks the question for a new placeholder. Delete and reorder commands also go through
 * the panel. The visibility properties and HasDeleteButton are recomputed from the question's row
 * count and type whenever UpdateAnswer or a dependent setter raises change notifications.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.PropertiesPanel;
using WPFCommonViewModel.Command;
using System.Windows;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.Quiz
{
	[DebuggerDisplay("A: {AnswerText}")]
    public class QuestionAnswers : ViewModelBase
	{
		#region Constructor

        /// <summary>
        /// The question reference lets the row read the question's QuestionIndex, row count and
        /// type, and call back into it. nAnswerIndex is the zero-based position of this row in that
        /// question's QuestionAnswers.
        /// </summary>
        public QuestionAnswers( IPropertiesPanel propertiesPanel, QuizQuestion question, int nAnswerIndex)
		{
            _propertiesPanel = propertiesPanel;
			_Question = question;
			_AnswerIndex = nAnswerIndex;
		}
		
		#endregion
		
		#region Public Properties
		
		private QuizQuestion _Question;

		private int _AnswerIndex;
		/// <summary>
		/// Renumbering a row changes its one-based label and whether the first-row delete rule
		/// applies, so both dependents are notified, but only when the value actually changed.
		/// </summary>
		public int AnswerIndex
		{
			get { return _AnswerIndex; }
			set 
			{ 
				if (SetProperty(ref _AnswerIndex, value))
				{
					OnPropertyChanged("AnswerNumber");
                    // The HasDeleteButton property depends on the AnswerIndex (when AnswerIndex is zero)
                    OnPropertyChanged("HasDeleteButton");
				}
			}
		}
		
		/// <summary>
		/// One-based label for display, so AnswerIndex 0 shows as 1.
		/// </summary>
		public int AnswerNumber
		{
			get
			{
				return
					AnswerIndex + 1;
			}
		}
		
		/// <summary>
		/// The limit is cached in a static field, so the first row that reads it fetches it from
		/// the panel and every later row reuses it. Zero means not yet fetched, so a limit of 0
		/// from the panel is requested again on each read.
		/// </summary>
		private static int _nMaxAnswerTextLength = 0;
        public int MaxAnswerTextLength
		{
			get
			{
				if (_nMaxAnswerTextLength > 0)
				{
					return _nMaxAnswerTextLength;
				}
				_nMaxAnswerTextLength =
                    _propertiesPanel.GetMaxAnswersTextLength();
				return _nMaxAnswerTextLength;
			}
		}

        private readonly IPropertiesPanel _propertiesPanel;

        private string _AnswerText;
		public string AnswerText
		{
			get 
			{ 
				return _AnswerText; 
			}
			set 
			{
				if (_AnswerText == value)
				{
					return; // nothing to do
				}
				
				// Assignments to the placeholder row are dropped without storing the value, so the
				// panel is not told about them.
				if (IsAddAnswerItem)
				{
					// do not do anything yet.
					return;
				}
				
				_AnswerText = value;
                // The value is stored before this branch runs. Null or empty text deletes the
                // answer at the current AnswerIndex from both the question and the panel; any
                // other text replaces the panel's text at that index.
                if (string.IsNullOrEmpty(value))
                {
                    // removing answer text
                    _Question.RemoveIndex(AnswerIndex);
                    _propertiesPanel.RemoveQuizAnswer(_Question.QuestionIndex,
                        AnswerIndex);
                }
                else
                {
                    _propertiesPanel.ChangeQuizAnswerText(_Question.QuestionIndex,
                        AnswerIndex, value);
                }
				OnPropertyChanged("AnswerText");
				// The HasDefaultAnswerText property depends on the AnswerText
				OnPropertyChanged("HasDefaultAnswerText");
				// The HasDeleteButton property depends on the AnswerText
				OnPropertyChanged("HasDeleteButton");
			}
		}
		
		private bool _IsCorrect;
		public bool IsCorrect
		{
			get 
			{
				return _IsCorrect; 
			}
			set 
			{
                if (_IsCorrect == value)
                {
                    return;
                }
                // Only a switch to true reaches the panel: the question first runs
                // RemoveCorrectFromAnswers, then the panel records this row as the correct one. A
                // switch to false is only stored locally.
                if (value)
                {
                    _Question.RemoveCorrectFromAnswers();
                    _propertiesPanel.SetQuizCorrectAnswer(
                        _Question.QuestionIndex,
                        AnswerIndex);
                }
                _IsCorrect = value;
                OnPropertyChanged("IsCorrect");

			}
		}

		private bool _IsAddAnswerItem;
        public bool IsAddAnswerItem
		{
			get { return _IsAddAnswerItem; }
			set 
			{
                // Toggling the placeholder flag affects the radio button, the reorder arrows and
                // the delete button, so all three are notified again.
                if (SetProperty(ref _IsAddAnswerItem, value))
				{
					OnPropertyChanged("RadioButtonVisibility");
					OnPropertyChanged("ReorderButtonsVisibility");
                    // The HasDeleteButton property depends on the IsAddAnswerItem
                    OnPropertyChanged("HasDeleteButton");
				}
			}
		}
		
		public bool HasDeleteButton
		{
			get
			{
                // Only IsMCQuestion or IsFITBQuestion rows can be deleted, and never the
                // placeholder. Example: a question with two rows whose row 0 still shows the
                // default text gives false for row 0; editing that text, or having a third row,
                // makes it true.
                if (!_Question.IsMCQuestion && !_Question.IsFITBQuestion)
                {
                    return false;
                }
                if (IsAddAnswerItem)
                {
                    return false;
                }
                if (AnswerIndex == 0 &&
                    _Question.QuestionAnswers.Count <= 2 &&
                    HasDefaultAnswerText)
                {

                    // don't delete the last 2 answers if answer's text is the default 
                    return false;
                }
                return true;
			}
		}

        /// <summary>
        /// Cached in a static field and shared by all rows. An empty value means not yet fetched,
        /// so the panel is asked again until it returns non-empty text.
        /// </summary>
        private static string _strDefaultAnswerText = String.Empty;
		public string DefaultAnswerText
        {
            get
            {
                if (! string.IsNullOrEmpty(_strDefaultAnswerText))
                {
                    return _strDefaultAnswerText;
                }
                _strDefaultAnswerText =
                    _propertiesPanel.GetDefaultQuizAnswerText();
                return _strDefaultAnswerText;
            }
		}
		public bool HasDefaultAnswerText
		{
			get
			{
                // String.Compare with ignoreCase set to true, so text that differs from the
                // default only in letter case still counts as default.
                return String.Compare(AnswerText, DefaultAnswerText, true) == 0;
			}
		}

        #endregion

		#region AnswerTextChangedCommand ICommand

        private RelayCommand _AnswerTextChangedCommand;
        public ICommand AnswerTextChangedCommand
        {
            get
            {
                return _AnswerTextChangedCommand ??
                    (_AnswerTextChangedCommand =
                    new RelayCommand(() => AnswerTextChanged(), () => true));
            }
        }

        /// <summary>
        /// Only the placeholder row reacts. Its flag is cleared first, because the AnswerText
        /// setter ignores values while the flag is set. The question is then asked to append a
        /// fresh placeholder, and every row recomputes its visibility because the row count has
        /// changed.
        /// </summary>
        protected void AnswerTextChanged()
        {
            if (IsAddAnswerItem)
            {
			    // The add answer item has been modified.
				// Now, we can turn it into a regular answer, and add a new add answer item.
                IsAddAnswerItem = false;
                _Question.EnsureAddAnswerItem();
                OnPropertyChanged("QuestionAnswers");
                OnPropertyChanged("RadioButtonVisibility");
                _Question.NotifyAllAnswers();
                OnPropertyChanged("ReorderButtonsVisibility");
            }
        }
		#endregion

		#region DeleteAnswerCommand ICommand

        private RelayCommand _DeleteAnswerCommand;
        public ICommand DeleteAnswerCommand
        {
            get
            {
                return _DeleteAnswerCommand ??
                    (_DeleteAnswerCommand =
                    new RelayCommand(() => DeleteAnswer(), () => true));
            }
        }

        /// <summary>
        /// Removes this row from the question's collection and the answer at the same index from
        /// the panel. It then refreshes the remaining rows so their delete and reorder visibility
        /// match the new count.
        /// </summary>
        protected void DeleteAnswer()
        {
            _Question.RemoveIndex(AnswerIndex);
            _propertiesPanel.RemoveQuizAnswer(_Question.QuestionIndex,
                AnswerIndex);
            OnPropertyChanged("QuestionAnswers");
            _Question.NotifyAllAnswers();
            OnPropertyChanged("ReorderButtonsVisibility");
        }
        #endregion
        #region MoveAnswerUp ICommand

        protected bool CanMoveQuizAnswerUp
        {
            get
            {
                // Row 0 has nothing above it to swap with.
                if (AnswerIndex <= 0)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Only asks the panel to swap this answer with the one above. Neither AnswerIndex nor the
        /// row order in this view model changes here.
        /// </summary>
        protected void MoveAnswerUp()
        {
            _propertiesPanel.SwapQuizAnswerIndex(_Question.QuestionIndex,
                AnswerIndex,
                AnswerIndex - 1);
        }
        private RelayCommand _MoveAnswerUpCommand = null;
        public ICommand MoveAnswerUpCommand
        {
            get
            {
                return _MoveAnswerUpCommand ??
                    (_MoveAnswerUpCommand =
                    new RelayCommand(() => MoveAnswerUp(),
                    () => CanMoveQuizAnswerUp));
            }
        }
        #endregion
        #region MoveAnswerDown ICommand

        protected bool CanMoveQuizAnswerDown
        {
            get
            {
                // (+1 for AnswerIndex starting at 0 instead of 1, +1 for moving down)
                if (AnswerIndex + 2 >= _Question.QuestionAnswers.Count)
                {
                    return false;
                }
                return true;
            }
        }
        protected void MoveAnswerDown()
        {
            _propertiesPanel.SwapQuizAnswerIndex(_Question.QuestionIndex,
                AnswerIndex,
                AnswerIndex + 1);
        }
        private RelayCommand _MoveAnswerDownCommand = null;
        public ICommand MoveAnswerDownCommand
        {
            get
            {
                return _MoveAnswerDownCommand ??
                    (_MoveAnswerDownCommand =
                    new RelayCommand(() => MoveAnswerDown(),
                    () => CanMoveQuizAnswerDown));
            }
        }
        #endregion
        #region Other UI (Visibility Properties)

        public Visibility RadioButtonVisibility
		{
			get
			{
				// Collapsed removes the radio button entirely when the panel reports an ungraded
				// quiz. Hidden, used on the placeholder row, keeps the button's layout space.
				if (! _propertiesPanel.IsQuizGraded())
				{
					return Visibility.Collapsed;
				}
				if (IsAddAnswerItem)
				{
					return Visibility.Hidden;
				}
				return Visibility.Visible;
			}
		}
		
		public Visibility ReorderButtonsVisibility
		{
			get
			{
				// Counts include the placeholder row. Example: one answer plus the placeholder is
				// 2 rows, so no arrows appear anywhere. Two answers plus the placeholder is 3
				// rows, so real rows show arrows and the placeholder keeps hidden space.
				// IsFITBQuestion rows never show arrows.
				if (IsAddAnswerItem)
				{
                    if (_Question.QuestionAnswers.Count <= 2 ||
                        _Question.IsFITBQuestion)
					{
						// no reordering arrow buttons 
						// unless they'd have something to reorder with...
						return Visibility.Collapsed;
					}
					return Visibility.Hidden;
				}
				
				if (_Question.IsFITBQuestion)
				{
					return Visibility.Collapsed;
				}
                
				// 3 or more to account for non-visible AddAnswerItem.
				// Without this, when adding a 2nd answer, their arrows
				// would be displayed and there's nothing to rearrange with...
                if (_Question.QuestionAnswers.Count >= 3)
				{
					return Visibility.Visible;
				}
				
				return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Re-raises notifications for the four computed properties, which read the question and
		/// the panel rather than this row's fields. No state changes here.
		/// </summary>
		public void UpdateAnswer()
		{
			OnPropertyChanged("RadioButtonVisibility");
			OnPropertyChanged("ReorderButtonsVisibility");
			OnPropertyChanged("HasDefaultAnswerText");
			OnPropertyChanged("HasDeleteButton");
        }
        #endregion
    }
}
