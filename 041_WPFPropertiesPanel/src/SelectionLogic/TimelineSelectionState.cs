/*
 * Keeps the properties panel's picture of what is selected on the timeline as bindable flags,
 * raised through ViewModelBase's SetProperty and OnPropertyChanged. Five update methods copy
 * incoming selection arguments into those flags. The effect and behavior updates also rebuild
 * per-definition count dictionaries, raise change notices for the derived panel-visibility
 * properties, and then fire SelectionStateUpdated. NothingSelected, ShowEffectsPanel,
 * ShowBehaviorsPanel, EffectSelected and BehaviorSelected are computed on each read, so bindings
 * see their new values only when some setter or Update method raises their names.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Extensions;
using BasicEventArgs = WPFCommonFiles.BasicEventArgs;
using EffectSelectionArgs = WPFCommonFiles.EffectSelectionArgs;
using QuizSelectionArgs = WPFCommonFiles.QuizSelectionArgs;

namespace WPFPropertiesPanel.SelectionLogic
{
    public class TimelineSelectionState : ViewModelBase, ITimelineSelectionState
    {
        #region Fields


        /// <summary>
        /// Set by UpdateSelectionProperties, which also makes it true when only a cursor path
        /// effect is selected.
        /// </summary>
        private bool _mediaSelected = false;

        private bool _annotationSelected = false;
        private bool _audioMediaSelected = false;
        private bool _visualMediaSelected = false;
        private bool _cursorPathEffectOnlySelected = false;
        private bool _unsupportedMediaSelected = false;
        private bool _placeholderMediaSelected = false;
        private bool _mediaWithQuickPropertiesSelected = false;
        private bool _mediaWithBehaviorSelected = false;
        private bool _multiselect = false;
        private bool _multipleAnnotationsSelected = false;
        private bool _hasNonTextOnlyCalloutSelected = false;

        /// <summary>
        /// Feeds NothingSelected and ShowEffectsPanel, but its own setter raises neither;
        /// UpdateEffectSelectionProperties raises both after assigning it.
        /// </summary>
        private bool _unsupportedEffectInSelection = false;

        private bool _transitionSelected = false;
        private bool _markerSelected = false;

        private bool _anyQuizSelected = false;
        private bool _singleQuizSelected = false;
        private bool _multipleQuizzesSelected = false;
        private bool _blockedQuizSelected = false;
        private bool _showCursorTab = false;
        private bool _revMediaSelected = false;
        private bool _groupWithQuickPropertySelected = false;

        

        #endregion

        #region Events
        /// <summary>
        /// Raised only at the end of the effect and behavior update methods, after the dictionaries
        /// and derived notifications are refreshed; the quiz, selection and media updates do not
        /// raise it.
        /// </summary>
        public event EventHandler SelectionStateUpdated;
        #endregion

        #region Properties

        /// <summary>
        /// Counts keyed by effect definition for directly selected effects; any entry makes
        /// EffectSelected true, and NumEffectsWithName reads its counts first.
        /// </summary>
        private Dictionary<EffectDef, int> EffectsSelected { get; } = new Dictionary<EffectDef, int>();
        /// <summary>
        /// Counts for effects sitting on selected media, read by NumEffectsWithName only when
        /// EffectsSelected has no match.
        /// </summary>
        private Dictionary<EffectDef, int> EffectsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();
        /// <summary>
        /// Observable so bound lists update; it is refilled only when its contents differ from the
        /// incoming list.
        /// </summary>
        public ObservableCollection<EffectDef> EffectsInSelection { get; } = new ObservableCollection<EffectDef>();
        
        /// <summary>
        /// Behavior counterpart of EffectsSelected; any entry makes BehaviorSelected true, which
        /// shows the behaviors panel and hides the effects panel.
        /// </summary>
        private Dictionary<EffectDef, int> BehaviorsSelected { get; } = new Dictionary<EffectDef, int>();
        /// <summary>
        /// Fallback counts for NumBehaviorsWithName, used only when BehaviorsSelected has no
        /// matching name.
        /// </summary>
        private Dictionary<EffectDef, int> BehaviorsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();

        #endregion



        #region Constructor
        /// <summary>
        /// All flags start false and every dictionary starts empty, so NothingSelected reads true
        /// until an update arrives.
        /// </summary>
        public TimelineSelectionState()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region ITimelineSelectionState Implementation
        /// <summary>
        /// Covers only these seven inputs; annotation, audio, quiz-detail and similar flags do not
        /// affect it. For example, a lone selected marker makes it false.
        /// </summary>
        public bool NothingSelected => !MediaSelected && !EffectSelected && !BehaviorSelected && !TransitionSelected && !AnyQuizSelected && !MarkerSelected && !UnsupportedEffectInSelection;

        /// <summary>
        /// Called by the Transition, Marker and AnyQuiz setters and by the effect and behavior
        /// updates, because NothingSelected has no setter of its own to notify.
        /// </summary>
        public void UpdateNothingSelected()
        {
            OnPropertyChanged(nameof(NothingSelected));
        }

        public bool MediaSelected
        {
            get
            {
                return _mediaSelected;
            }
            set
            {
                // The notice is sent only when SetProperty reports a change, so assigning the same
                // value raises nothing extra.
                if (SetProperty(ref _mediaSelected, value))
                {
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        /// <summary>
        /// EffectSelected has no setter, and its own name is never raised; bindings learn of
        /// changes through NothingSelected and ShowEffectsPanel.
        /// </summary>
        public bool EffectSelected { get => EffectsSelected.Count > 0; }
        public bool BehaviorSelected { get => BehaviorsSelected.Count > 0; }

        public bool ShowBehaviorsPanel => BehaviorSelected;

        public void UpdateShowBehaviorsPanel()
        {
            OnPropertyChanged(nameof(ShowBehaviorsPanel));
        }

        /// <summary>
        /// Example: an effect selected while media is also selected gives false, and a lone effect
        /// gives true. Any selected behavior hides this panel in favor of the behaviors panel.
        /// </summary>
        public bool ShowEffectsPanel => (EffectSelected || UnsupportedEffectInSelection) && !BehaviorSelected && !(MediaSelected);

        public void UpdateShowEffectsPanel()
        {
            OnPropertyChanged(nameof(ShowEffectsPanel));
        }

        public bool AnnotationSelected
        {
            get => _annotationSelected;
            set => SetProperty(ref _annotationSelected, value);
        }

        public bool AudioMediaSelected
        {
            get => _audioMediaSelected;
            set => SetProperty(ref _audioMediaSelected, value);
        }

        public bool VisualMediaSelected
        {
            get => _visualMediaSelected;
            set => SetProperty(ref _visualMediaSelected, value);
        }

        public bool CursorPathEffectOnlySelected
        {
            get => _cursorPathEffectOnlySelected;
            set => SetProperty(ref _cursorPathEffectOnlySelected, value);
        }

        public bool UnsupportedMediaSelected
        {
            get => _unsupportedMediaSelected;
            set => SetProperty(ref _unsupportedMediaSelected, value);
        }

        public bool PlaceholderMediaSelected
        {
            get => _placeholderMediaSelected;
            set => SetProperty(ref _placeholderMediaSelected, value);
        }

        public bool MediaWithQuickPropertiesSelected
        {
            get => _mediaWithQuickPropertiesSelected;
            set
            {
                // When the value changes, MediaSelected and NothingSelected are raised as well, so
                // bindings on them read again.
                if(SetProperty(ref _mediaWithQuickPropertiesSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        public bool MediaWithBehaviorSelected
        {
            get => _mediaWithBehaviorSelected;
            set => SetProperty(ref _mediaWithBehaviorSelected, value);
        }

        public bool Multiselect
        {
            get => _multiselect;
            set => SetProperty(ref _multiselect, value);
        }

        public bool MultipleAnnotationsSelected
        {
            get => _multipleAnnotationsSelected;
            set => SetProperty(ref _multipleAnnotationsSelected, value);
        }

        public bool HasNonTextOnlyCalloutSelected
        {
            get => _hasNonTextOnlyCalloutSelected;
            set => SetProperty(ref _hasNonTextOnlyCalloutSelected, value);
        }

        /// <summary>
        /// Unlike the other flags, this auto-property raises no change notification when assigned.
        /// </summary>
        public bool TextOnlyCalloutSelected { get; set; } = false;

        /// <summary>
        /// Direct selection wins. With EffectsSelected {Blur: 2} and EffectsOnSelectedMedia {Blur:
        /// 5}, "Blur" returns 2. A miss yields the default pair, whose Key is null. If several keys
        /// share a ModelName, the first one enumerated is used.
        /// </summary>
        public int NumEffectsWithName(string effectModelName)
        {
            // This search will return 0 if there is no matching name.
            KeyValuePair<EffectDef, int> kvPair = EffectsSelected.FirstOrDefault(kvPair => kvPair.Key.ModelName == effectModelName);
            if (kvPair.Key != null)
            {
                return kvPair.Value;
            }

            // Reached only when no directly selected effect has that name.
            kvPair = EffectsOnSelectedMedia.FirstOrDefault(kvPair => kvPair.Key.ModelName == effectModelName);
            if (kvPair.Key != null)
            {
                return kvPair.Value;
            }

            return 0;
        }

        /// <summary>
        /// Same lookup order as NumEffectsWithName: selected behaviors first, then behaviors on
        /// selected media, else 0.
        /// </summary>
        public int NumBehaviorsWithName(string behaviorModelName)
        {
            // This search will return 0 if there is no matching name.
            KeyValuePair<EffectDef, int> kvPair = BehaviorsSelected.FirstOrDefault(kvPair => kvPair.Key.ModelName == behaviorModelName);
            if (kvPair.Key != null)
            {
                return kvPair.Value;
            }

            kvPair = BehaviorsOnSelectedMedia.FirstOrDefault(kvPair => kvPair.Key.ModelName == behaviorModelName);
            if (kvPair.Key != null)
            {
                return kvPair.Value;
            }

            return 0;
        }

        public bool UnsupportedEffectInSelection
        {
            get
            {
                return _unsupportedEffectInSelection;
            }
            set
            {
                // Raises only its own name; callers refresh ShowEffectsPanel and NothingSelected
                // afterwards.
                SetProperty(ref _unsupportedEffectInSelection, value);
            }
        }

        /// <summary>
        /// Replaces the effect state rather than merging it. The dictionaries and the unsupported
        /// flag are written before the derived notifications and the event, so handlers read
        /// consistent values.
        /// </summary>
        public void UpdateEffectSelectionProperties(EffectSelectionArgs args)
        {
            // set effect properties
            EffectsSelected.Clear();
            EffectsSelected.AppendDictionary(args.EffectsSelected);

            EffectsOnSelectedMedia.Clear();            
            EffectsOnSelectedMedia.AppendDictionary(args.EffectsOnSelectedMedia);
            
            // Skipping the clear-and-refill when contents match avoids needless collection-change
            // notifications to bound lists.
            if (!CollectionContentComparer.IsSameCollection(EffectsInSelection, args.EffectsInSelection))
            {
                EffectsInSelection.Clear();
                EffectsInSelection.AddRange(args.EffectsInSelection);
            }


            UnsupportedEffectInSelection = args.UnsupportedEffectInSelection;
            UpdateShowEffectsPanel();

            UpdateShowBehaviorsPanel();

            UpdateNothingSelected();

            SelectionStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces only the behavior dictionaries. ShowEffectsPanel is raised too because it reads
        /// BehaviorSelected. EffectsInSelection and UnsupportedEffectInSelection are left
        /// untouched.
        /// </summary>
        public void UpdateBehaviorSelectionProperties(EffectSelectionArgs args) 
        {
            // set behavior properties
            BehaviorsSelected.Clear();
            BehaviorsSelected.AppendDictionary(args.BehaviorsSelected);

            BehaviorsOnSelectedMedia.Clear();
            BehaviorsOnSelectedMedia.AppendDictionary(args.BehaviorsOnSelectedMedia);

            UpdateShowEffectsPanel();
            UpdateShowBehaviorsPanel();

            UpdateNothingSelected();

            SelectionStateUpdated?.Invoke(this, EventArgs.Empty);
        }

        public bool TransitionSelected
        {
            get
            {
                return _transitionSelected;
            }
            set
            {
                //only update Nothing Selected if TransitionSelected changes
                if (SetProperty(ref _transitionSelected, value))
                {
                    UpdateNothingSelected();
                }
            }
        }

        public bool MarkerSelected
        {
            get
            {
                return _markerSelected;
            }
            set
            {
                //only update Nothing Selected if MarkerSelected changes
                if (SetProperty(ref _markerSelected, value))
                {
                    UpdateNothingSelected();
                }
            }
        }

        public bool AnyQuizSelected
        {
            get
            {
                return _anyQuizSelected;
            }
            set
            {
                //only update Nothing Selected if AnyQuizSelected changes
                if (SetProperty(ref _anyQuizSelected, value))
                {
                    UpdateNothingSelected();
                }
            }
        }
        public bool SingleQuizSelected
        {
            get => _singleQuizSelected;
            set => SetProperty(ref _singleQuizSelected, value);
        }
        public bool MultipleQuizzesSelected
        {
            get => _multipleQuizzesSelected;
            set => SetProperty(ref _multipleQuizzesSelected, value);
        }
        public bool BlockedQuizSelected
        {
            get => _blockedQuizSelected;
            set => SetProperty(ref _blockedQuizSelected, value);
        }
        
        public bool ShowCursorTab
        {
            get => _showCursorTab;
            set => SetProperty(ref _showCursorTab, value);
        }

        /// <summary>
        /// BlockedQuizSelected is set first because the single-quiz rule reads it. Example: one
        /// blocked quiz gives Blocked true, Single false and Multiple false; three quizzes give
        /// Multiple true; zero quizzes gives both false.
        /// </summary>
        public void UpdateQuizSelectionProperties(QuizSelectionArgs args)
        {
            BlockedQuizSelected = args.IsSelectedQuizBlocked;
            SingleQuizSelected = !BlockedQuizSelected && args.NumQuizzesSelected == 1;
            MultipleQuizzesSelected = args.NumQuizzesSelected > 1;
        }

        /// <summary>
        /// MediaSelected also turns true for a cursor-path-only selection. Example: MediaSelected
        /// false and CursorPathEffectOnlySelected true yields MediaSelected true, so
        /// NothingSelected and ShowEffectsPanel read false. Only NothingSelected is raised here,
        /// and this method fires no event.
        /// </summary>
        public void UpdateSelectionProperties(SelectionArgs args)
        {
            RevMediaSelected = args.RevMediaSelected;
            MarkerSelected = args.MarkerSelected;
            AnyQuizSelected = args.QuizSelected;
            TransitionSelected = args.TransitionSelected;
            MediaSelected = args.MediaSelected || args.CursorPathEffectOnlySelected;
            CursorPathEffectOnlySelected = args.CursorPathEffectOnlySelected;
        }

        /// <summary>
        /// None of these flags feed NothingSelected or the panel-visibility properties, and no
        /// event is raised. A caption with an effect counts as visual media, and
        /// HasNonTextOnlyCalloutSelected mirrors ShowAnnotationTab.
        /// </summary>
        public void UpdateMediaSelectionProperties(BasicEventArgs baseArgs)
        {
            Multiselect = baseArgs.Multiselect;
            AnnotationSelected = baseArgs.AnnotationSelected;
            AudioMediaSelected = baseArgs.AudioMediaSelected;
            VisualMediaSelected = baseArgs.VisualMediaSelected || baseArgs.HasCaptionWithEffect;
            MultipleAnnotationsSelected = baseArgs.MultipleAnnotationsSelected;
            UnsupportedMediaSelected = baseArgs.UnsupportedMediaSelected;
            GroupWithQuickPropertySelected = baseArgs.GroupWithQuickPropertySelected;

            TextOnlyCalloutSelected = baseArgs.TextOnlyCalloutSelected;

            HasNonTextOnlyCalloutSelected = baseArgs.ShowAnnotationTab;

            MediaWithBehaviorSelected = baseArgs.MediaWithBehaviorSelected;

            ShowCursorTab = baseArgs.ShowCursorTab;
        }

        /// <summary>
        /// Assigned only by UpdateSelectionProperties within this class.
        /// </summary>
        public bool RevMediaSelected
        {
            get => _revMediaSelected;
            set => SetProperty(ref _revMediaSelected, value);
        }

        /// <summary>
        /// Assigned only by UpdateMediaSelectionProperties within this class, and it does not
        /// affect NothingSelected.
        /// </summary>
        public bool GroupWithQuickPropertySelected
        {
            get => _groupWithQuickPropertySelected;
            set => SetProperty(ref _groupWithQuickPropertySelected, value);
        }

        #endregion
    }
}
