/*
 * Keeps a favorites panel split into eight categories: annotations, transitions, behaviors,
 * animations, visual effects, audio effects, cursor effects and dynamic captions. A finder is
 * attached for each category through AttachFinder, which builds a category view model on top of
 * the shared repository. Repository load events reload every category's items, and modifier change
 * events add or remove single items. Attaching a finder, a category finishing its load, and a
 * favorites change each rebuild the combo box of non-empty categories and reselect a category,
 * falling back to "All". The selection decides which sections show and which expand, and Cleanup
 * stores it in the editor config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCamtasia.ToolPanel.Annotations;
using WPFCamtasia.ToolPanel.Effects;
using WPFCamtasia.Transitions;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DeploymentTool;
using WPFCommonFiles.Favorites;
using WPFCommonViewModel.ViewModel;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Favorites
{
    /// <summary>
    /// Implements IFavoritesViewModel on top of ViewModelBase, whose OnPropertyChanged and
    /// SetProperty push every computed value here to listeners.
    /// </summary>
    public class FavoritesViewModel : ViewModelBase, IFavoritesViewModel
    {
        #region Fields

        /// <summary>
        /// Raises FavoritesDataChanged for single-item adds and removes, handled in
        /// OnFavoritesDataChanged.
        /// </summary>
        private readonly IFavoritesModifier _favoritesModifier;
        /// <summary>
        /// Passed to every category view model. Its FavoritesLoaded event makes each category
        /// reload its items.
        /// </summary>
        private readonly IFavoritesRepository _favoritesRepository;
        /// <summary>
        /// Holds the persisted category as an int in FavoritesConfig.FavoritesCategory. It is read
        /// when categories are rebuilt and written in SaveSettings.
        /// </summary>
        private readonly IEditorConfig _config;

        #region Current Selected Category

        /// <summary>
        /// Null until LoadAvailableCategories first runs, which is why the Show* getters use the
        /// null-conditional operator.
        /// </summary>
        private FavoritesCategoryComboBoxItem _CurrentSelectedCategory;

        #endregion

        #region All Categories
        /// <summary>
        /// Each field stays null until AttachFinder receives a finder for its category, and
        /// CreateCategoryVM refuses to fill it a second time. A null field counts as an empty
        /// category.
        /// </summary>
        private IFavoritesCategoryViewModel<CalloutViewModel> _callout;
        private IFavoritesCategoryViewModel<IToolPanelTransitionControlViewModel> _transition;
        private IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> _behavior;
        private IFavoritesCategoryViewModel<WPFCamtasia.ViewModel.ToolPanelAnimationControlViewModel> _animation;
        private IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> _visualEffects;
        private IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> _audioEffects;
        private IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> _cursorEffects;
        private IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> _dynamicCaptions;

        /// <summary>
        /// Expansion state remembered for the "All" view. The CurrentSelectedCategory setter saves
        /// the live state here when leaving "All" and copies it back on return.
        /// </summary>
        private bool _isCalloutCategoryExpandedInAll = true;
        private bool _isTransitionCategoryExpandedInAll = true;
        private bool _isBehaviorCategoryExpandedInAll = true;
        private bool _isAnimationCategoryExpandedInAll = true;
        private bool _isVisualEffectsCategoryExpandedInAll = true;
        private bool _isAudioEffectsCategoryExpandedInAll = true;
        private bool _isCursorEffectsCategoryExandedInAll = true;
        private bool _isDynamicCaptionsCategoryExandedInAll = true;
        #endregion

        #region Toggle Versions

        /// <summary>
        /// Live expansion state exposed through the Is...Expanded properties. Choosing a single
        /// category forces its flag to true.
        /// </summary>
        private bool _isCalloutCategoryExpanded = true;
        private bool _isTransitionCategoryExpanded = true;
        private bool _isBehaviorCategoryExpanded = true;
        private bool _isAnimationCategoryExpanded = true;
        private bool _isVisualEffectsCategoryExpanded = true;
        private bool _isAudioEffectsCategoryExpanded = true;
        private bool _isCursorEffectsCategoryExpanded = true;
        private bool _isDynamicCaptionsCategoryExpanded = true;
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Null arguments throw ArgumentNullException. Each event subscription is made as soon as
        /// its argument is validated.
        /// </summary>
        public FavoritesViewModel(IFavoritesModifier favoritesModifier, IFavoritesRepository favoritesRepository, IEditorConfig config)
        {
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException(nameof(favoritesModifier));
            _favoritesModifier.FavoritesDataChanged += OnFavoritesDataChanged;

            _favoritesRepository = favoritesRepository ?? throw new ArgumentNullException(nameof(favoritesRepository));
            _favoritesRepository.FavoritesLoaded += _favoritesRepository_FavoritesLoaded;

            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// Writes the selected category back to config so the next session can restore it.
        /// </summary>
        public void Cleanup()
        {
            SaveSettings();
        }

        private void SaveSettings()
        {
            // The enum is stored as an int. AttachFinder and OnCategoryItemsLoaded cast it back
            // when rebuilding the list.
            _config.FavoritesConfig.FavoritesCategory = (int)CurrentSelectedCategory.Category;
        }

        #endregion

        #region Initialization / Available Categories

        /// <summary>
        /// Matches by Category value rather than by item instance, because LoadAvailableCategories
        /// creates fresh items on every rebuild.
        /// </summary>
        private void SetSelectedCategory(FavoritesCategoryName category)
        {
            var selectedCategory = AvailableCategories.FirstOrDefault(c => c.Category == category);

            // If the saved category is not in the list of available categories, default to "All"
            if (selectedCategory == null)
            {
                // First cannot fail here, because LoadAvailableCategories always puts the "All"
                // item at the front of the list before calling this.
                selectedCategory = AvailableCategories.First(c => c.Category == FavoritesCategoryName.All);
            }

            CurrentSelectedCategory = selectedCategory;
        }

        /// <summary>
        /// Rebuilds the combo box list from scratch in a fixed order: "All", an optional separator,
        /// then each category that has items. It then reselects the given category, or "All" if
        /// that category is no longer listed.
        /// </summary>
        private void LoadAvailableCategories(FavoritesCategoryName currentSelectedCategoryName)
        {
            AvailableCategories?.Clear();
            // A new list instance is assigned, not an observable one, so listeners learn of the
            // change only through the notification below.
            AvailableCategories = new List<FavoritesCategoryComboBoxItem>
            {
                new FavoritesCategoryComboBoxItem { Category = FavoritesCategoryName.All, StringVal = Resources.IDS_Favorites_ComboBox_All }
            };

            // The separator sits between "All" and the per-category entries and is added only when
            // at least one category has items. With Callout and Transition filled, the list is
            // All, separator, Annotations, Transitions: four items. With nothing filled it is just
            // All.
            if (!IsEmpty)
            {
                AvailableCategories.Add(new FavoritesCategoryComboBoxItem { IsSeparator = true });
            }

            // The array order fixes the combo box order. Dynamic captions report empty whenever
            // the deployment switch is off, so they are then never listed.
            var newCategories = new[]
            {
                (IsEmpty: IsCalloutCategoryEmpty, Category: FavoritesCategoryName.Callout, StringVal: Resources.IDS_Favorites_Annotations),
                (IsEmpty: IsTransitionCategoryEmpty, Category: FavoritesCategoryName.Transition, StringVal: Resources.IDS_Favorites_Transitions),
                (IsEmpty: IsBehaviorCategoryEmpty, Category: FavoritesCategoryName.Behavior, StringVal: Resources.IDS_Favorites_Behaviors),
                (IsEmpty: IsAnimationCategoryEmpty, Category: FavoritesCategoryName.Animation, StringVal: Resources.IDS_Favorites_Animations),
                (IsEmpty: IsVisualEffectsCategoryEmpty, Category: FavoritesCategoryName.VisualEffects, StringVal: Resources.IDS_Favorites_VisualEffects),
                (IsEmpty: IsAudioEffectsCategoryEmpty, Category: FavoritesCategoryName.AudioEffects, StringVal: Resources.IDS_Favorites_AudioEffects),
                (IsEmpty: IsCursorEffectsCategoryEmpty, Category: FavoritesCategoryName.CursorEffects, StringVal: Resources.IDS_Favorites_CursorEffects),
                (IsEmpty: IsDynamicCaptionsCategoryEmpty, Category: FavoritesCategoryName.DynamicCaption, StringVal: Resources.IDS_Favorites_DynamicCaptions)
            };

            foreach (var newCategory in newCategories)
            {
                if (!newCategory.IsEmpty)
                {
                    AvailableCategories.Add(new FavoritesCategoryComboBoxItem
                    {
                        Category = newCategory.Category,
                        StringVal = newCategory.StringVal
                    });
                }
            }

            // ComboboxEnabled is derived from the list, so it needs its own notification whenever
            // the list is replaced.
            OnPropertyChanged(nameof(AvailableCategories));
            OnPropertyChanged(nameof(ComboboxEnabled));

            // Must run after the list is filled. SetSelectedCategory searches the new list, and
            // the setter then refreshes section visibility and expansion.
            SetSelectedCategory(currentSelectedCategoryName);
        }


        public List<FavoritesCategoryComboBoxItem> AvailableCategories { get; private set; }
        /// <summary>
        /// True only when something besides "All" is present. An all-empty list has one item and
        /// disables the box, while one filled category gives All, separator and that category,
        /// which is three items.
        /// </summary>
        public bool ComboboxEnabled
        {
            get
            {
                return AvailableCategories.Count > 1;
            }
        }

        public FavoritesCategoryComboBoxItem CurrentSelectedCategory
        {
            get
            {
                return _CurrentSelectedCategory;
            }

            // The value must not be null, because its Category is read directly in the switch
            // below.
            set
            {
                // The live expansion flags are saved only when leaving "All", so a single-category
                // visit cannot overwrite the "All" layout. Example: in "All" the user collapses
                // Transitions, then picks Annotations. The Transitions false is saved and
                // Annotations is forced open. Returning to "All" restores Transitions collapsed
                // and Annotations to its earlier "All" state.
                if (_CurrentSelectedCategory != null
                    && _CurrentSelectedCategory.Category ==  FavoritesCategoryName.All)
                {
                    _isCalloutCategoryExpandedInAll = IsCalloutCategoryExpanded;
                    _isTransitionCategoryExpandedInAll = IsTransitionCategoryExpanded;
                    _isAnimationCategoryExpandedInAll = IsAnimationCategoryExpanded;
                    _isBehaviorCategoryExpandedInAll = IsBehaviorCategoryExpanded;
                    _isVisualEffectsCategoryExpandedInAll = IsVisualEffectsCategoryExpanded;
                    _isAudioEffectsCategoryExpandedInAll = IsAudioEffectsCategoryExpanded;
                    _isCursorEffectsCategoryExandedInAll = IsCursorEffectsCategoryExpanded;
                    _isDynamicCaptionsCategoryExandedInAll = IsDynamicCaptionsCategoryExpanded;
                }

                _CurrentSelectedCategory = value;
                // The Show* getters read _CurrentSelectedCategory, so this notification comes
                // after the field is assigned.
                UpdateCategorySectionsVisibility();

                OnPropertyChanged(nameof(CurrentSelectedCategory));

                // A single chosen category is forced open but the other flags are left alone. A
                // Separator item has no case here and changes no expansion.
                switch (_CurrentSelectedCategory.Category)
                {
                    case FavoritesCategoryName.Callout:
                        IsCalloutCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.Transition:
                        IsTransitionCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.Animation:
                        IsAnimationCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.Behavior:
                        IsBehaviorCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.VisualEffects:
                        IsVisualEffectsCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.AudioEffects:
                        IsAudioEffectsCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.CursorEffects:
                        IsCursorEffectsCategoryExpanded = true;
                        break;
                    case FavoritesCategoryName.DynamicCaption:
                        IsDynamicCaptionsCategoryExpanded = true;
                        break;
                    // Restores the flags saved the last time "All" was left. Before any departure,
                    // these are the initial true values.
                    case FavoritesCategoryName.All:
                        IsCalloutCategoryExpanded = _isCalloutCategoryExpandedInAll;
                        IsTransitionCategoryExpanded = _isTransitionCategoryExpandedInAll;
                        IsBehaviorCategoryExpanded = _isBehaviorCategoryExpandedInAll;
                        IsAnimationCategoryExpanded = _isAnimationCategoryExpandedInAll;
                        IsVisualEffectsCategoryExpanded = _isVisualEffectsCategoryExpandedInAll;
                        IsAudioEffectsCategoryExpanded = _isAudioEffectsCategoryExpandedInAll;
                        IsCursorEffectsCategoryExpanded = _isCursorEffectsCategoryExandedInAll;
                        IsDynamicCaptionsCategoryExpanded = _isDynamicCaptionsCategoryExandedInAll;        
                        break;
                }
            }
        }

        /// <summary>
        /// The Show* values are computed, not stored, so every selection change has to announce
        /// them all.
        /// </summary>
        private void UpdateCategorySectionsVisibility()
        {
            OnPropertyChanged(nameof(ShowCalloutSection));
            OnPropertyChanged(nameof(ShowTransitionSection));
            OnPropertyChanged(nameof(ShowBehaviorSection));
            OnPropertyChanged(nameof(ShowAnimationSection));
            OnPropertyChanged(nameof(ShowVisualEffectsSection));
            OnPropertyChanged(nameof(ShowAudioEffectsSection));
            OnPropertyChanged(nameof(ShowCursorEffectsSection));
            OnPropertyChanged(nameof(ShowDynamicCaptionsSection));
            OnPropertyChanged(nameof(ShowAllSections));
        }

        public bool ShowAllSections
        {
            get
            {
                // False before any selection exists, because the null-conditional comparison
                // yields false.
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.All;
            }
        }
        #endregion

        #region Callout Category

        public IFavoritesCategoryViewModel<CalloutViewModel> CalloutCategoryVM
        {
            get
            {
                return _callout;
            }
        }

        /// <summary>
        /// A missing category view model is treated the same as one with no items.
        /// </summary>
        public bool IsCalloutCategoryEmpty
        {
            get
            {
                // Reads the category's Items collection, which ToggleFavoritesItem and LoadItems
                // change.
                return _callout == null ? true : !_callout.Items.Any();
            }
        }

        /// <summary>
        /// Shown when this category is chosen or when "All" is chosen. The same pattern holds for
        /// every section below.
        /// </summary>
        public bool ShowCalloutSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.Callout || ShowAllSections;
            }
        }
        #endregion

        #region Transition Category
        public IFavoritesCategoryViewModel<IToolPanelTransitionControlViewModel> TransitionCategoryVM
        {
            get
            {
                return _transition;
            }
        }

        public bool IsTransitionCategoryEmpty
        {
            get
            {
                // Counts as empty until a transition finder is attached.
                return _transition == null ? true : !_transition.Items.Any();
            }
        }

        public bool ShowTransitionSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.Transition || ShowAllSections;
            }
        }

        #endregion

        #region Behavior Category
        public IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> BehaviorCategoryVM
        {
            get
            {
                return _behavior;
            }
        }

        public bool IsBehaviorCategoryEmpty
        {
            get
            {
                // Behavior, visual, audio and cursor effects share the element type
                // ToolPanelEffectControlViewModel but each keeps its own category view model.
                return _behavior == null ? true : !_behavior.Items.Any();
            }
        }

        public bool ShowBehaviorSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.Behavior || ShowAllSections;
            }
        }
        #endregion

        #region Animation Category
        public IFavoritesCategoryViewModel<WPFCamtasia.ViewModel.ToolPanelAnimationControlViewModel> AnimationCategoryVM
        {
            get
            {
                return _animation;
            }
        }

        public bool IsAnimationCategoryEmpty
        {
            get
            {
                // Animation items come from the ViewModel namespace's
                // ToolPanelAnimationControlViewModel.
                return _animation == null ? true : !_animation.Items.Any();
            }
        }

        public bool ShowAnimationSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.Animation || ShowAllSections;
            }
        }

        #endregion

        #region Visual Effects Category
        public IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> VisualEffectsCategoryVM
        {
            get
            {
                return _visualEffects;
            }
        }

        public bool IsVisualEffectsCategoryEmpty
        {
            get
            {
                return _visualEffects == null ? true : !_visualEffects.Items.Any();
            }
        }

        public bool ShowVisualEffectsSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.VisualEffects || ShowAllSections;
            }
        }

        #endregion

        #region Audio Effects Category
        public IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> AudioEffectsCategoryVM
        {
            get
            {
                return _audioEffects;
            }
        }

        public bool IsAudioEffectsCategoryEmpty
        {
            get
            {
                // Counts as empty until an audio effects finder is attached.
                return _audioEffects == null ? true : !_audioEffects.Items.Any();
            }
        }

        public bool ShowAudioEffectsSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.AudioEffects || ShowAllSections;
            }
        }

        #endregion

        #region Cursor Effects Category
        public IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> CursorEffectsCategoryVM
        {
            get
            {
                return _cursorEffects;
            }
        }

        public bool IsCursorEffectsCategoryEmpty
        {
            get
            {
                // Counts as empty until a cursor effects finder is attached.
                return _cursorEffects == null ? true : !_cursorEffects.Items.Any();
            }
        }

        public bool ShowCursorEffectsSection
        {
            get
            {
                return _CurrentSelectedCategory?.Category == FavoritesCategoryName.CursorEffects || ShowAllSections;
            }
        }

        #endregion

        #region Dynamic Captions Category
        public IFavoritesCategoryViewModel<ToolPanelEffectControlViewModel> DynamicCaptionsCategoryVM
        {
            get
            {
                return _dynamicCaptions;
            }
        }

        /// <summary>
        /// With the deployment switch off, this reports empty even when items exist. The category
        /// then never enters the combo box and never keeps IsEmpty false.
        /// </summary>
        public bool IsDynamicCaptionsCategoryEmpty
        {
            get
            {
                if (DeploymentSwitches.ShouldShowDynamicCaptions())
                {
                    return _dynamicCaptions == null ? true : !_dynamicCaptions.Items.Any();
                } else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// With the switch off, the section stays hidden even while "All" is selected.
        /// </summary>
        public bool ShowDynamicCaptionsSection
        {
            get
            {
                if (DeploymentSwitches.ShouldShowDynamicCaptions())
                {
                    return _CurrentSelectedCategory?.Category == FavoritesCategoryName.DynamicCaption || ShowAllSections;
                } else
                {
                    return false;
                }
            }
        }

        #endregion
        #region Toggle Properties

        /// <summary>
        /// Set by the user and by the CurrentSelectedCategory setter. The value goes through
        /// SetProperty under its own name.
        /// </summary>
        public bool IsCalloutCategoryExpanded
        {
            get
            {
                return _isCalloutCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isCalloutCategoryExpanded, value, nameof(IsCalloutCategoryExpanded));
            }
        }

        /// <summary>
        /// Same pattern as IsCalloutCategoryExpanded, and saved into
        /// _isTransitionCategoryExpandedInAll when leaving "All".
        /// </summary>
        public bool IsTransitionCategoryExpanded
        {
            get
            {
                return _isTransitionCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isTransitionCategoryExpanded, value, nameof(IsTransitionCategoryExpanded));
            }
        }
        /// <summary>
        /// Saved into _isBehaviorCategoryExpandedInAll when leaving "All" and forced true when
        /// Behavior is chosen.
        /// </summary>
        public bool IsBehaviorCategoryExpanded
        {
            get
            {
                return _isBehaviorCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isBehaviorCategoryExpanded, value, nameof(IsBehaviorCategoryExpanded));
            }
        }
        /// <summary>
        /// Saved into _isAnimationCategoryExpandedInAll when leaving "All" and forced true when
        /// Animation is chosen.
        /// </summary>
        public bool IsAnimationCategoryExpanded
        {
            get
            {
                return _isAnimationCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isAnimationCategoryExpanded, value, nameof(IsAnimationCategoryExpanded));
            }
        }

        /// <summary>
        /// Saved into _isVisualEffectsCategoryExpandedInAll when leaving "All" and forced true when
        /// VisualEffects is chosen.
        /// </summary>
        public bool IsVisualEffectsCategoryExpanded
        {
            get
            {
                return _isVisualEffectsCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isVisualEffectsCategoryExpanded, value, nameof(IsVisualEffectsCategoryExpanded));
            }
        }

        /// <summary>
        /// Saved into _isAudioEffectsCategoryExpandedInAll when leaving "All" and forced true when
        /// AudioEffects is chosen.
        /// </summary>
        public bool IsAudioEffectsCategoryExpanded
        {
            get
            {
                return _isAudioEffectsCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isAudioEffectsCategoryExpanded, value, nameof(IsAudioEffectsCategoryExpanded));
            }
        }

        /// <summary>
        /// Its "All" copy lives in the field spelled _isCursorEffectsCategoryExandedInAll.
        /// </summary>
        public bool IsCursorEffectsCategoryExpanded
        {
            get
            {
                return _isCursorEffectsCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isCursorEffectsCategoryExpanded, value, nameof(IsCursorEffectsCategoryExpanded));
            }
        }

        /// <summary>
        /// Its "All" copy lives in the field spelled _isDynamicCaptionsCategoryExandedInAll.
        /// </summary>
        public bool IsDynamicCaptionsCategoryExpanded
        {
            get
            {
                return _isDynamicCaptionsCategoryExpanded;
            }

            set
            {
                SetProperty(ref _isDynamicCaptionsCategoryExpanded, value, nameof(IsDynamicCaptionsCategoryExpanded));
            }
        }

        #endregion

        #region Favorites Items Updates
        /// <summary>
        /// Categories without an attached finder are skipped by the null-conditional calls. The
        /// rest reload their items, after which IsEmpty is announced.
        /// </summary>
        private void _favoritesRepository_FavoritesLoaded(object sender, EventArgs e)
        {
            CalloutCategoryVM?.LoadItems();
            TransitionCategoryVM?.LoadItems();
            BehaviorCategoryVM?.LoadItems();
            AnimationCategoryVM?.LoadItems();
            VisualEffectsCategoryVM?.LoadItems();
            AudioEffectsCategoryVM?.LoadItems();
            CursorEffectsCategoryVM?.LoadItems();
            DynamicCaptionsCategoryVM?.LoadItems();

            OnPropertyChanged(nameof(IsEmpty));
        }

        /// <summary>
        /// True only when all eight categories report empty. Dynamic captions always count as empty
        /// while their deployment switch is off.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return
                    IsCalloutCategoryEmpty &&
                    IsTransitionCategoryEmpty &&
                    IsBehaviorCategoryEmpty &&
                    IsAnimationCategoryEmpty &&
                    IsVisualEffectsCategoryEmpty &&
                    IsAudioEffectsCategoryEmpty &&
                    IsCursorEffectsCategoryEmpty &&
                    IsDynamicCaptionsCategoryEmpty;
            }
        }

        /// <summary>
        /// Subscribes to the finder before the switch, then creates the matching category view
        /// model. A finder whose category has no case gets no view model, but the list is still
        /// rebuilt.
        /// </summary>
        public void AttachFinder(IFavoriteItemsFinder favoriteItemsFinder)
        {
            favoriteItemsFinder.ItemsLoaded += OnItemsLoaded;

            switch (favoriteItemsFinder.Category)
            {
                case FavoritesCategoryName.Callout:
                    CreateCategoryVM(favoriteItemsFinder, ref _callout, nameof(CalloutCategoryVM));
                    break;
                case FavoritesCategoryName.Transition:
                    CreateCategoryVM(favoriteItemsFinder, ref _transition, nameof(TransitionCategoryVM));
                    break;
                case FavoritesCategoryName.Behavior:
                    CreateCategoryVM(favoriteItemsFinder, ref _behavior, nameof(BehaviorCategoryVM));
                    break;
                case FavoritesCategoryName.Animation:
                    CreateCategoryVM(favoriteItemsFinder, ref _animation, nameof(AnimationCategoryVM));
                    break;
                case FavoritesCategoryName.VisualEffects:
                    CreateCategoryVM(favoriteItemsFinder, ref _visualEffects, nameof(VisualEffectsCategoryVM));
                    break;
                case FavoritesCategoryName.AudioEffects:
                    CreateCategoryVM(favoriteItemsFinder, ref _audioEffects, nameof(AudioEffectsCategoryVM));
                    break;
                case FavoritesCategoryName.CursorEffects:
                    CreateCategoryVM(favoriteItemsFinder, ref _cursorEffects, nameof(CursorEffectsCategoryVM));
                    break;
                case FavoritesCategoryName.DynamicCaption:
                    CreateCategoryVM(favoriteItemsFinder, ref _dynamicCaptions, nameof(DynamicCaptionsCategoryVM));
                    break;
            }

            // Uses the persisted config category rather than the current selection, so each attach
            // tries again to select the saved category once it has items.
            LoadAvailableCategories((FavoritesCategoryName)_config.FavoritesConfig.FavoritesCategory);

            OnPropertyChanged(nameof(IsEmpty));
        }

        /// <summary>
        /// A finder finishing its load can change emptiness, so IsEmpty is announced again.
        /// </summary>
        private void OnItemsLoaded(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsEmpty));
        }

        /// <summary>
        /// The ref parameter lets one generic method fill whichever category field is passed. A
        /// second finder for the same category throws instead of replacing the existing view model.
        /// </summary>
        private void CreateCategoryVM<T>(IFavoriteItemsFinder finder, ref IFavoritesCategoryViewModel<T> categoryVM, string propertyName) where T : class, IFavoriteable
        {
            if (categoryVM != null)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("IFavoriteItemsFinder already received for Category."));
            }
            // The new view model receives both the finder, used later by ToggleFavoritesItem to
            // resolve item ids, and the shared repository.
            categoryVM = new FavoritesCategoryViewModel<T>(finder, _favoritesRepository);
            categoryVM.CategoryItemsLoaded += OnCategoryItemsLoaded;

            // The field was written through ref rather than through a property setter, so the
            // matching VM property is announced by name.
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Rebuilds the list from the persisted category, like AttachFinder, so a category that
        /// just gained items can become selectable.
        /// </summary>
        private void OnCategoryItemsLoaded(object sender, EventArgs e)
        {
            LoadAvailableCategories((FavoritesCategoryName)_config.FavoritesConfig.FavoritesCategory);
        }

        #endregion
        #region Favorites Toggle Updates

        /// <summary>
        /// Routes the change to the category named in the event arguments. Categories without a
        /// case change no items but still trigger the rebuild below.
        /// </summary>
        private void OnFavoritesDataChanged(object sender, FavoritesDataChangedEventArgs e)
        {
            switch (e.Category)
            {
                case FavoritesCategoryName.Callout:
                    ToggleFavoritesItem(CalloutCategoryVM, e);
                    break;
                case FavoritesCategoryName.Transition:
                    ToggleFavoritesItem(TransitionCategoryVM, e);
                    break;
                case FavoritesCategoryName.Behavior:
                    ToggleFavoritesItem(BehaviorCategoryVM, e);
                    break;
                case FavoritesCategoryName.Animation:
                    ToggleFavoritesItem(AnimationCategoryVM, e);
                    break;
                case FavoritesCategoryName.VisualEffects:
                    ToggleFavoritesItem(VisualEffectsCategoryVM, e);
                    break;
                case FavoritesCategoryName.AudioEffects:
                    ToggleFavoritesItem(AudioEffectsCategoryVM, e);
                    break;
                case FavoritesCategoryName.CursorEffects:
                    ToggleFavoritesItem(CursorEffectsCategoryVM, e);
                    break;
                case FavoritesCategoryName.DynamicCaption:
                    ToggleFavoritesItem(DynamicCaptionsCategoryVM, e);
                    break;
            }

            // Rebuilds with the current selection. If its last item was just removed, the category
            // drops out of the list and the selection falls back to "All". Example: Annotations is
            // selected and its only favorite is removed, so the list loses Annotations and "All"
            // becomes selected.
            LoadAvailableCategories(CurrentSelectedCategory.Category);
            OnPropertyChanged(nameof(IsEmpty));
        }

        /// <summary>
        /// Needs the category's finder to be attached first and throws otherwise. Only Added and
        /// Removed change the items; any other action leaves them as they are.
        /// </summary>
        private void ToggleFavoritesItem<T>(IFavoritesCategoryViewModel<T> categoryVM, FavoritesDataChangedEventArgs e) where T : class, IFavoriteable
        {
            if (categoryVM == null)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Appropriate IFavoriteItemsFinder not attached before adding favorite item."));
            }

            // The finder resolves the id to an object, and the as cast gives null when that object
            // is not of the category's item type.
            var item = categoryVM.Finder.FindItem(e.ItemId) as T;

            if (e.Action == FavoritesDataChangedAction.Added)
            {
                categoryVM.Items.Add(item);
            }
            else if (e.Action == FavoritesDataChangedAction.Removed)
            {
                categoryVM.Items.Remove(item);
            }
        }

        #endregion
    }
}
