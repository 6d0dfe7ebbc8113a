/*
 * Keeps the list of behavior tool-panel items along with the category filter the user picks, and
 * exposes a filtered copy for display. Each added behavior goes into both the master list and
 * MenuBehaviors. BehaviorDisplayCollection builds a new collection from the master list on every
 * read. Category changes and additions raise its change notification so bindings read it again.
 * The chosen category is read from the editor config at construction and written back in CleanUp.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFTimeline.ViewModel.TimelineViewModel;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.ViewModel
{
    public class BehaviorManager : ViewModelBase
    {
        /// <summary>
        /// The master list; the display collection is always rebuilt from it.
        /// </summary>
        private readonly List<ToolPanelBehaviorControlViewModel> _allBehaviors = new List<ToolPanelBehaviorControlViewModel>();
        private BehaviorCategoryComboBoxItem _currentBehaviorCategoryItem;
        public ObservableCollection<ToolPanelBehaviorControlViewModel> MenuBehaviors { get; } = new ObservableCollection<ToolPanelBehaviorControlViewModel>();
        private IEditorConfig Config { get; set; }
        private readonly IEditorInterop _editorInterop;
        private readonly TimelineViewModel _timelineViewModel;

        public BehaviorManager(TimelineViewModel timelineViewModel, IEditorInterop editorInterop, IEditorConfig config)
        {
            _editorInterop = editorInterop;
            _timelineViewModel = timelineViewModel;
            Config = config;
            // A placeholder with BehaviorInvalid keeps the getters from dereferencing null before
            // settings load; it is not one of the available categories.
            CurrentBehaviorCategoryItem = new BehaviorCategoryComboBoxItem { Category = BehaviorCategory.BehaviorInvalid, StringVal = string.Empty };
            // Must run before LoadSettings, which searches this list for the saved category.
            LoadAvailableCategories();
            LoadSettings();
            UpdateBehaviorVisibility();
        }

        public void AddBehavior(EffectType behaviorName, BehaviorCategory behaviorCategory)
        {
            var behavior = new ToolPanelBehaviorControlViewModel(behaviorName, behaviorCategory, _timelineViewModel, _editorInterop);
            _allBehaviors.Add(behavior);
            MenuBehaviors.Add(behavior);
            UpdateBehaviorVisibility();
        }

        private void LoadSettings()
        {
            if (Config == null)
            {
                return;
            }
            // The stored int is cast to the enum. A value that matches no entry makes First throw
            // InvalidOperationException.
            SetCurrentSelectionToCategory((BehaviorCategory)Config.BehaviorsConfig.BehaviorCategory);
        }

        private void SetCurrentSelectionToCategory(BehaviorCategory category)
        {
            CurrentBehaviorCategoryItem = AvailableCategories.First(x => x.Category == category);
        }

        private void SaveSettings()
        {
            if (Config == null)
            {
                return;
            }
            // Persisted as an int, matching the cast in LoadSettings.
            Config.BehaviorsConfig.BehaviorCategory = (int)CurrentBehaviorCategoryItem.Category;
        }

        public void CleanUp()
        {
            SaveSettings();
        }

        public List<BehaviorCategoryComboBoxItem> AvailableCategories { get; set; }

        private void LoadAvailableCategories()
        {
            // The separator item splits "All" from the specific categories in the combo box.
            AvailableCategories = new List<BehaviorCategoryComboBoxItem>
            {
                new BehaviorCategoryComboBoxItem { Category = BehaviorCategory.BehaviorAll, StringVal = Resources.IDS_Behavior_Cat_All },
                new BehaviorCategoryComboBoxItem { IsSeparator = true },
                new BehaviorCategoryComboBoxItem { Category = BehaviorCategory.BehaviorCategoryText, StringVal = Resources.IDS_Behavior_Cat_Text }, 
                new BehaviorCategoryComboBoxItem { Category = BehaviorCategory.BehaviorCategoryGeneric, StringVal = Resources.IDS_Behavior_Cat_Generic },
                new BehaviorCategoryComboBoxItem { Category = BehaviorCategory.BehaviorCategoryUser, StringVal = Resources.IDS_Behavior_Cat_User },
            };
        }

        private void UpdateBehaviorVisibility()
        {
            OnPropertyChanged(nameof(BehaviorDisplayCollection));
        }

        public ObservableCollection<ToolPanelBehaviorControlViewModel> BehaviorDisplayCollection
        {
            get
            {
                // Example: with All selected every behavior is returned; with the text category
                // selected only items whose Category is text are returned.
                if (CurrentBehaviorCategoryItem.Category == BehaviorCategory.BehaviorAll)
                {
                    // A new collection on each read means edits to the returned copy never reach
                    // _allBehaviors.
                    return new ObservableCollection<ToolPanelBehaviorControlViewModel>(_allBehaviors);
                }

                return
                    new ObservableCollection<ToolPanelBehaviorControlViewModel>(
                        _allBehaviors.Where(t => t.Category == CurrentBehaviorCategoryItem.Category));
            }
        }

       public BehaviorCategoryComboBoxItem CurrentBehaviorCategoryItem
        {
            get {  return _currentBehaviorCategoryItem; }
            set
            {
                // Compares by Category rather than by reference, so picking the same category
                // again raises no notifications. value must not be null once a selection exists.
                if (_currentBehaviorCategoryItem != null && _currentBehaviorCategoryItem.Category == value.Category)
                {
                    // choose already selected, don't refresh then
                    return;
                }
                
                _currentBehaviorCategoryItem = value;
                // The display collection is notified before the selected item itself.
                UpdateBehaviorVisibility();

                OnPropertyChanged(nameof(CurrentBehaviorCategoryItem));
            }
        }

        /// <summary>
        /// A combo box entry: a category plus the header and separator data from the base class.
        /// </summary>
        public class BehaviorCategoryComboBoxItem : HeaderSeparatorItemBase
        {
            public BehaviorCategory Category { get; set; }
        }
    }
}
