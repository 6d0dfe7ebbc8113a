/*
 * Builds a fixed list of canned animation entries for the tool panel and wraps each one in a
 * favorites item keyed by its animation type. Every entry object is added to two collections that
 * sort the same objects differently: one by menu name and one by panel name. Construction only
 * stores the dependencies, and nothing is listed until Initialize runs. Initialize fills both
 * lists, sets the Random entry's menu shortcut text, keeps that text current on shortcut changes,
 * and announces that items are loaded; a second call would add the ten entries again and subscribe
 * a second handler. FindItem maps a favorites id back to its entry.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Animations;
using System;
using System.ComponentModel;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Collections;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Shortcuts;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    public class ToolPanelAnimationsManager : ViewModelBase, IToolPanelAnimationsManager, IFavoriteItemsFinder
    {
        #region members

        private readonly IFavoritesIdGenerator _favoritesIdGenerator;
        private readonly IFavoritesModifier _favoritesModifier;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly IMediaProvider _mediaProvider;
        private readonly IShortcutProvider _shortcutProvider;

        /// <summary>
        /// Holds an AnimationTab value cast to int.
        /// </summary>
        private int _currentAnimationTab;

        /// <summary>
        /// Raised only from Initialize, and only when PanelAnimations has entries.
        /// </summary>
        public event EventHandler ItemsLoaded;

        #endregion

        #region properties

        /// <summary>
        /// Holds the same instances as PanelAnimations, but sorted by menu name rather than panel
        /// name.
        /// </summary>
        public SortableObservableCollection<ToolPanelAnimationControlViewModel, string> MenuAnimations { get; } = new SortableObservableCollection<ToolPanelAnimationControlViewModel, string>(an => an.AnimationMenuName, ListSortDirection.Ascending);
        public SortableObservableCollection<ToolPanelAnimationControlViewModel, string> PanelAnimations { get; } = new SortableObservableCollection<ToolPanelAnimationControlViewModel, string>(an => an.AnimationName, ListSortDirection.Ascending);

        #endregion

        #region constructor

        public ToolPanelAnimationsManager(ITimelineViewModel timelineViewModel, IEditorInterop editorInterop, IShortcutProvider shortcutProvider, IFavoritesIdGenerator favoritesIdGenerator, IFavoritesModifier favoritesModifier, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker, IMediaProvider mediaProvider)
        {
            TimelineViewModel = timelineViewModel ?? throw new ArgumentNullException(nameof(timelineViewModel));
            EditorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _shortcutProvider = shortcutProvider ?? throw new ArgumentNullException(nameof(shortcutProvider));
            _favoritesIdGenerator = favoritesIdGenerator ?? throw new ArgumentNullException(nameof(favoritesIdGenerator));
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException(nameof(favoritesModifier));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        }

        #endregion

        #region methods

        public void Initialize()
        {
            // Must run before UpdateShortcuts, because the shortcut text is written onto an entry
            // found in MenuAnimations; run earlier, the lookup finds nothing and the text is
            // silently skipped.
            PopulateAnimations();
            
            UpdateShortcuts();
            _shortcutProvider.ShortcutsChanged += ShortcutProvider_ShortcutsChanged;

            // PopulateAnimations has just added ten entries, so listeners are told the list is
            // ready.
            if (PanelAnimations.Any())
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void ShortcutProvider_ShortcutsChanged(object sender, EventArgs e)
        {
            UpdateShortcuts();
        }

        private void UpdateShortcuts()
        {
            // Only the Random entry carries menu shortcut text, taken from the AddRandomAnimation
            // shortcut's display string.
            SetAnimationMenuShortcutText(CannedAnimationType.CH2DRS_AnimationTypeRandom, _shortcutProvider.GetShortcutViewModelByID(WPFCommonFiles.Shortcuts.ShortcutCommandID.AddRandomAnimation).DisplayString);
        }

        private void SetAnimationMenuShortcutText(CannedAnimationType type, string shortcutText)
        {
            // Takes the first entry of that type; when none matches, nothing changes.
            var vm = MenuAnimations?.FirstOrDefault(x => x.CannedAnimationType == type);
            if (vm != null)
                vm.AnimationMenuShortcutText = shortcutText;
        }

        /// <summary>
        /// Call order does not decide display order, since both collections sort on insert by their
        /// name key.
        /// </summary>
        private void PopulateAnimations()
        {
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeRandom);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypePopIn);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFlyInFromLeft);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFlyInFromRight);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFadeInRight);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFadeOutLeft);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFlyZoomIn);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeZoomInOut);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypeFlyZoom);
            CreateAnimationVM(CannedAnimationType.CH2DRS_AnimationTypePan);
        }

        private void CreateAnimationVM(CannedAnimationType type)
        {
            // The favorites id is generated from the animation type, which is what FindItem later
            // matches against.
            var favoriteViewModel = new FavoriteItemViewModel(FavoritesCategoryName.Animations, _favoritesModifier, _favoritesIdGenerator.CreateAnimationFavoriteId(type), _editingAnalyticsEventTrackerTracker);
            ToolPanelAnimationControlViewModel animation = new ToolPanelAnimationControlViewModel(type, EditorInterop, favoriteViewModel, _editingAnalyticsEventTrackerTracker, _mediaProvider);

            // The same instance goes into both lists, so a change to one entry shows in both.
            PanelAnimations.Add(animation);
            MenuAnimations.Add(animation);
        }

        #endregion

        public ITimelineViewModel TimelineViewModel { get; }

        public IEditorInterop EditorInterop { get; }

        public int CurrentAnimationTab
        {
            get { return _currentAnimationTab; }
            set { SetProperty(ref _currentAnimationTab, value, () => CurrentAnimationTab); }
        }

        public void ShowAnimationTab(AnimationTab tab)
        {
            // The enum is stored as its int value; for example, a tab with value 2 sets
            // CurrentAnimationTab to 2.
            CurrentAnimationTab = (int) tab;
        }

        public IFavoriteable FindItem(string id)
        {
            // Returns null when no entry's favorite id equals the given id; searching
            // PanelAnimations covers every entry, because MenuAnimations holds the same objects.
            return PanelAnimations.FirstOrDefault(a => a.FavoriteViewModel.Id.Equals(id));
        }

        public FavoritesCategoryName Category => FavoritesCategoryName.Animations;
    }
}
