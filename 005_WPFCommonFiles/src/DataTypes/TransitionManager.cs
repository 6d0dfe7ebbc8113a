/*
 * Builds and serves the list of video transitions shown in a tool panel, filtered by a category
 * that the user picks from a combo box and that is saved to the editor configuration. Initialize
 * must run before anything reads the transitions: it builds the category list, then the master
 * list of transition view models, then restores the saved category, and raises ItemsLoaded last.
 * Every transition view model gets its own favorite entry, so FindItem can resolve a favorite id
 * back to its transition. The selected category lives in CurrentTransitionCategoryItem, and each
 * change to it re-notifies the filtered, sorted TransitionDisplayCollection. CleanUp writes the
 * selected category back to the configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Collections;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions;
using WPFElementsRes.Properties;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.DataTypes
{
    public class TransitionManager : ViewModelBase, ITransitionManager, IFavoriteItemsFinder
    {
        public event EventHandler ItemsLoaded;
        public TransitionManager(IEditorInterop editorInterop, IEditorConfig config, IFavoritesIdGenerator favoritesIdGenerator, IFavoritesModifier favoritesModifier, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker, IDragState dragState)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            Config = config ?? throw new ArgumentNullException(nameof(config));
            _favoritesIdGenerator = favoritesIdGenerator ?? throw new ArgumentNullException(nameof(favoritesIdGenerator));
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException(nameof(favoritesModifier));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));

            // A placeholder with category None, so the selection is never null before Initialize;
            // LoadSettings then replaces it, because the fallback entry All differs from None.
            CurrentTransitionCategoryItem = new TransitionCategoryComboBoxItem {
                Category = TransitionCategory.None,
                StringVal = string.Empty
            };
        }

        public void Initialize()
        {
            // Categories load first because LoadSettings searches AvailableCategories, and
            // transitions load before LoadSettings because changing the category re-notifies
            // TransitionDisplayCollection, which reads _allTransitions.
            LoadAvailableCategories();
            PopulateTransitions();
            LoadSettings();
            // This notification runs after PopulateTransitions, so a binding that reads the
            // collection at that moment finds the transition list set.
            UpdateTransitionVisibility();
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void PopulateTransitions()
        {
            // Builds 31 view models: 2 fades, 10 movement, 2 objects, 5 stylized and 12 wipes. The
            // order written here does not decide display order, because
            // TransitionDisplayCollection sorts by InternalName.
            _allTransitions = new List<IToolPanelTransitionControlViewModel> {
                CreateTransitionControlViewModel(TransitionCategory.Fades, Resources.IDS_Transition_Fade),
                CreateTransitionControlViewModel(TransitionCategory.Fades, Resources.IDS_Transition_Fade_Through_Black),

                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Circle_Stretch),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Flip),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Fold),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Page_Roll),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Page_Turn),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Ripple),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Slide_Left),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Slide_Right),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Spiral),
                CreateTransitionControlViewModel(TransitionCategory.Movement, Resources.IDS_Transition_Stretch),

                CreateTransitionControlViewModel(TransitionCategory.Objects, Resources.IDS_Transition_Cube_Rotate),
                CreateTransitionControlViewModel(TransitionCategory.Objects, Resources.IDS_Transition_Whip_Spin),

                CreateTransitionControlViewModel(TransitionCategory.Stylized, Resources.IDS_Transition_Dissolve),
                CreateTransitionControlViewModel(TransitionCategory.Stylized, Resources.IDS_Transition_Glow),
                CreateTransitionControlViewModel(TransitionCategory.Stylized, Resources.IDS_Transition_Pixelate),
                CreateTransitionControlViewModel(TransitionCategory.Stylized, Resources.IDS_Transition_Radial_Blur),
                CreateTransitionControlViewModel(TransitionCategory.Stylized, Resources.IDS_Transition_Random_Dissolve),

                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Barn),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Blinds),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Checkerboard),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Circle_Reveal),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Gradient_Wipe),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Inset),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Iris),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Radial_Wipe),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Random_Bars),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Strips),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Wheel),
                CreateTransitionControlViewModel(TransitionCategory.Wipes, Resources.IDS_Transition_Zig_Zag)
            };
        }

        private ToolPanelTransitionControlViewModel CreateTransitionControlViewModel(TransitionCategory category, string displayName)
        {
            // The internal name, not the display name, keys the favorite id and the lookups in
            // GetLastAppliedTransition and TransitionDisplayCollection.
            var internalName = TransitionTypeHelper.InternalNameFromDisplayName(displayName);
            var favoriteViewModel = new FavoriteItemViewModel(FavoritesCategoryName.Transition, _favoritesModifier,
                _favoritesIdGenerator.CreateTransitionFavoriteId(internalName),
                _editingAnalyticsEventTrackerTracker);
            return new ToolPanelTransitionControlViewModel(this, _editorInterop, category, displayName,
                favoriteViewModel, _editingAnalyticsEventTrackerTracker, _dragState);
        }

        /// <summary>
        /// The stored string is later compared with InternalName, so callers must pass the internal
        /// name rather than the localized display name.
        /// </summary>
        public void SetLastAppliedTransition(string name)
        {
            _lastAppliedTransitionName = name;
        }

        public IToolPanelTransitionControlViewModel GetLastAppliedTransition()
        {
            // When no transition has been recorded, the value NeverTranslate returns for "Fade" is
            // used as the name to look up.
            var lastTranstiion = string.IsNullOrEmpty(_lastAppliedTransitionName)
                ? NeverTranslateNS
                    .NeverTranslateClass.NeverTranslate("Fade")
                : _lastAppliedTransitionName;
            // Searches only the current category's filtered list, so with Wipes selected and Fade
            // as the last applied transition the result is null.
            return TransitionDisplayCollection.FirstOrDefault(t => t.InternalName == lastTranstiion);
        }

        private void LoadSettings()
        {
            // Casts the stored int straight to the enum; a value with no matching entry is handled
            // by the fallback in SetCurrentSelectionToCategory.
            if (null != Config)
            {
                // load the current category
                SetCurrentSelectionToCategory((TransitionCategory)Config.TransitionsConfig.TransitionCategory);
            }
        }

        /// <summary>
        /// Falls back to the first entry if the saved category is not in the list, for example None
        /// or a value stored by a different set of categories.
        /// </summary>
        private void SetCurrentSelectionToCategory(TransitionCategory category)
        {
            // The IsSeparator test keeps the separator entry from matching, since that entry
            // leaves Category at its default value. First() returns the All entry, so a saved None
            // ends up as All.
            CurrentTransitionCategoryItem = AvailableCategories.FirstOrDefault(x => !x.IsSeparator && x.Category == category)
                ?? AvailableCategories.First();
        }

        private void SaveSettings()
        {
            if (null != Config)
            {
                // save the current category
                Config.TransitionsConfig.TransitionCategory = (int)CurrentTransitionCategoryItem.Category;
            }
        }

        public void CleanUp()
        {
            // The only place the selected category is persisted, so a category changed without a
            // later CleanUp is not saved.
            SaveSettings();
        }

        private void LoadAvailableCategories()
        {
            // load the combo box
            AvailableCategories = new List<TransitionCategoryComboBoxItem> {
                new TransitionCategoryComboBoxItem {
                    // All is first in the list, so it is the fallback that
                    // SetCurrentSelectionToCategory uses.
                    Category = TransitionCategory.All,
                    StringVal = Resources.IDS_Transition_Cat_All
                },
                new TransitionCategoryComboBoxItem {IsSeparator = true},
                new TransitionCategoryComboBoxItem {
                    Category = TransitionCategory.Fades,
                    StringVal = Resources.IDS_Transition_Cat_Fades
                },
                new TransitionCategoryComboBoxItem {
                    Category = TransitionCategory.Movement,
                    StringVal = Resources.IDS_Transition_Cat_Movement
                },
                new TransitionCategoryComboBoxItem {
                    Category = TransitionCategory.Objects,
                    StringVal = Resources.IDS_Transition_Cat_Objects
                },
                new TransitionCategoryComboBoxItem {
                    Category = TransitionCategory.Stylized,
                    StringVal = Resources.IDS_Transition_Cat_Stylized
                },
                new TransitionCategoryComboBoxItem {
                    Category = TransitionCategory.Wipes,
                    StringVal = Resources.IDS_Transition_Cat_Wipes
                }
            };
        }

        private void UpdateTransitionVisibility()
        {
            // TransitionDisplayCollection has no backing field, so this notification is how
            // bindings learn that the filter changed.
            OnPropertyChanged(nameof(TransitionDisplayCollection));
        }

        /// <summary>
        /// Gets or sets the Config.
        /// </summary>
        private IEditorConfig Config { get; set; }

        /// <summary>
        /// Gets or sets the available categories.
        /// </summary>
        public IEnumerable<TransitionCategoryComboBoxItem> AvailableCategories { get; set; }

        /// <summary>
        /// ViewModels for the display of transitions
        /// </summary>
        public SortableObservableCollection<IToolPanelTransitionControlViewModel, string> TransitionDisplayCollection
        {
            get
            {
                // A new collection is built on each read, sorted ascending by InternalName. With
                // All selected it holds all 31 transitions, otherwise only those whose Category
                // equals the selected one, for example 2 for Fades.
                if (CurrentTransitionCategoryItem.Category == TransitionCategory.All)
                {
                    return new SortableObservableCollection<IToolPanelTransitionControlViewModel, string>(_allTransitions, tr => tr.InternalName, ListSortDirection.Ascending);
                }

                return new SortableObservableCollection<IToolPanelTransitionControlViewModel, string>(_allTransitions.Where(t => t.Category == CurrentTransitionCategoryItem.Category), tr => tr.InternalName, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Gets or sets the current transition category item.
        /// </summary>
        public TransitionCategoryComboBoxItem CurrentTransitionCategoryItem
        {
            get => _CurrentTransitionCategoryItem;
            set
            {
                // Compares categories, not item instances, so picking another item with the same
                // category raises no notifications. The value must not be null, since its Category
                // is read here.
                if (_CurrentTransitionCategoryItem != null && _CurrentTransitionCategoryItem.Category == value.Category)
                    return;

                _CurrentTransitionCategoryItem = value;
                // The list is re-notified before the selection itself, so handlers of the
                // selection change already see the new filter.
                UpdateTransitionVisibility();
                OnPropertyChanged(nameof(CurrentTransitionCategoryItem));
            }
        }

        /// <summary>
        /// Identifies this finder as the one that resolves favorites of the Transition category.
        /// </summary>
        public FavoritesCategoryName Category => FavoritesCategoryName.Transition;

        public IFavoriteable FindItem(string id)
        {
            // A linear search over all transitions, not just the filtered ones. It returns null
            // when no id matches, and it needs Initialize to have run, because _allTransitions is
            // only set there.
            return _allTransitions.FirstOrDefault(t => t.FavoriteViewModel.Id.Equals(id));
        }

        private readonly IEditorInterop _editorInterop;
        private readonly IFavoritesIdGenerator _favoritesIdGenerator;
        private readonly IFavoritesModifier _favoritesModifier;
        private string _lastAppliedTransitionName;
        /// <summary>
        /// The master list, unfiltered and independent of the selected category. It stays null
        /// until PopulateTransitions runs.
        /// </summary>
        private IEnumerable<IToolPanelTransitionControlViewModel> _allTransitions;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private IDragState _dragState;
        private TransitionCategoryComboBoxItem _CurrentTransitionCategoryItem;
    }
}
