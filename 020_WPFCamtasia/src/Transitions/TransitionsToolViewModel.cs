/*
 * Builds the transitions tab's item list from the add-on transition manager and filters it by the
 * category the tool panel transition manager holds. Two interfaces share the name
 * ITransitionManager, so aliases tell them apart. Each item gets a favorite model whose id comes
 * from the transition's name. Items report applies back through SetLastAppliedTransition, which
 * stores the name here and forwards it to the tool panel manager. Initialize must run before Items
 * has anything in it. Calling it again rebuilds every item and favorite model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NeverTranslateNS;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions;
using WPFCommonFiles.Transitions.Data;
using WPFCommonViewModel.ViewModel;
using ToolPanelTransitionManager = WPFCommonFiles.Transitions.ITransitionManager;
using AddOnTransitionManager = WPFCommonFiles.Transitions.Data.ITransitionManager;

namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// The transitions tab of the tool panel: one item per built-in or add-on transition, filtered by the
    /// category the tool panel's transition manager keeps; answers favorites lookups for transitions.
    /// </summary>
    public class TransitionsToolViewModel : ViewModelBase, ITransitionsToolViewModel
    {
        private readonly ToolPanelTransitionManager _toolPanelTransitionManager;
        private readonly AddOnTransitionManager _addOnTransitionManager;
        private readonly IEditorInterop _editorInterop;
        private readonly IFavoritesIdGenerator _favoritesIdGenerator;
        private readonly IFavoritesModifier _favoritesModifier;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        /// <summary>
        /// Empty until Initialize, so Items, FindItem and GetLastAppliedTransition find nothing
        /// before then.
        /// </summary>
        private List<IToolPanelTransitionControlViewModel> _allTransitions = new List<IToolPanelTransitionControlViewModel>();
        /// <summary>
        /// Starts as Fade, so a last applied transition can be found before any apply.
        /// </summary>
        private string _lastAppliedTransitionName = NeverTranslateClass.NeverTranslate("Fade");

        public event EventHandler ItemsLoaded;

        public TransitionsToolViewModel(ToolPanelTransitionManager toolPanelTransitionManager, AddOnTransitionManager addOnTransitionManager, IEditorInterop editorInterop, IFavoritesIdGenerator favoritesIdGenerator, IFavoritesModifier favoritesModifier, IEditingAnalyticsEventTracker editingAnalyticsEventTracker)
        {
            _toolPanelTransitionManager = toolPanelTransitionManager ?? throw new ArgumentNullException(nameof(toolPanelTransitionManager));
            _addOnTransitionManager = addOnTransitionManager ?? throw new ArgumentNullException(nameof(addOnTransitionManager));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _favoritesIdGenerator = favoritesIdGenerator ?? throw new ArgumentNullException(nameof(favoritesIdGenerator));
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException(nameof(favoritesModifier));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
        }

        /// <summary>
        /// Recomputed on every read; a null selection or the All category shows every transition.
        /// </summary>
        public IEnumerable<IToolPanelTransitionControlViewModel> Items =>
            SelectedCategory == null || SelectedCategory.Category == TransitionCategory.All
                ? _allTransitions
                : _allTransitions.Where(t => t.Category == SelectedCategory.Category);

        /// <summary>
        /// Read from the manager each time; a category change there raises no PropertyChanged for
        /// Items from this class.
        /// </summary>
        public TransitionCategoryComboBoxItem SelectedCategory => _toolPanelTransitionManager.CurrentTransitionCategoryItem;

        public IEnumerable<TransitionCategoryComboBoxItem> Categories => _toolPanelTransitionManager.AvailableCategories;

        public FavoritesCategoryName Category => FavoritesCategoryName.Transition;

        /// <summary>
        /// The manager is initialized first, then the list is replaced; Items is notified before
        /// ItemsLoaded fires.
        /// </summary>
        public void Initialize()
        {
            _toolPanelTransitionManager.Initialize();
            _allTransitions = _addOnTransitionManager.Transitions.Select(CreateTransitionControlViewModel).ToList();
            OnPropertyChanged(nameof(Items));
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void CleanUp()
        {
            _toolPanelTransitionManager.CleanUp();
        }

        public void SetLastAppliedTransition(string name)
        {
            _lastAppliedTransitionName = name;
            // Stored locally for lookups and forwarded so the manager sees the same name.
            _toolPanelTransitionManager.SetLastAppliedTransition(name);
        }

        public IToolPanelTransitionControlViewModel GetLastAppliedTransition()
        {
            // Searches the filtered Items, so it returns null when the last applied transition is
            // outside the selected category, such as Fade while another category is chosen.
            return Items.FirstOrDefault(t => t.InternalName == _lastAppliedTransitionName);
        }

        public IFavoriteable FindItem(string id)
        {
            // Searches every transition regardless of the category filter and returns the first
            // match.
            return _allTransitions.FirstOrDefault(t => t.FavoriteViewModel.Id.Equals(id));
        }

        private IToolPanelTransitionControlViewModel CreateTransitionControlViewModel(Transition transition)
        {
            // The id is derived from the transition name, so two transitions with the same name
            // share an id and FindItem returns the first one.
            var favoriteViewModel = new FavoriteItemViewModel(FavoritesCategoryName.Transition, _favoritesModifier,
                _favoritesIdGenerator.CreateTransitionFavoriteId(transition.Name), _editingAnalyticsEventTracker);
            return new ToolPanelTransitionControlViewModel(this, _editorInterop, transition, favoriteViewModel, _editingAnalyticsEventTracker);
        }
    }
}
