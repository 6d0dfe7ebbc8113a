/*
 * Keeps the tool panel's transition category selection and the name of the last applied
 * transition. Initialize must run first: it loads the categories from the provider and restores
 * the category saved in the editor config. CleanUp writes the current choice back to the config.
 * Setting the current category raises change notifications for both the category and
 * TransitionDisplayCollection, so bindings read the collection again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NeverTranslateNS;
using WPFCommonFiles.Collections;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Transitions
{
    /// <summary>
    /// The tool panel's transition state: the categories offered in the combo box, the one chosen
    /// (kept in the editor config between sessions) and the transition applied last. It holds no
    /// transition items: the transitions tool's view model shows them.
    /// </summary>
    public class TransitionManager : ViewModelBase, ITransitionManager
    {
        private readonly ITransitionCategoryProvider _transitionCategoryProvider;
        private readonly IEditorConfig _config;
        private TransitionCategoryComboBoxItem _currentTransitionCategoryItem;
        /// <summary>
        /// This default is the name used before any transition has been applied.
        /// </summary>
        private string _lastAppliedTransitionName = NeverTranslateClass.NeverTranslate("Fade");

        public event EventHandler ItemsLoaded;

        public TransitionManager(ITransitionCategoryProvider transitionCategoryProvider, IEditorConfig config)
        {
            _transitionCategoryProvider = transitionCategoryProvider ?? throw new ArgumentNullException(nameof(transitionCategoryProvider));
            _config = config ?? throw new ArgumentNullException(nameof(config));
            // The list stays empty until Initialize loads the real categories.
            AvailableCategories = Enumerable.Empty<TransitionCategoryComboBoxItem>();
        }

        public IEnumerable<TransitionCategoryComboBoxItem> AvailableCategories { get; private set; }

        public TransitionCategoryComboBoxItem CurrentTransitionCategoryItem
        {
            get => _currentTransitionCategoryItem;
            set
            {
                _currentTransitionCategoryItem = value;
                OnPropertyChanged();
                // The display collection is read again by bindings whenever the category changes.
                OnPropertyChanged(nameof(TransitionDisplayCollection));
            }
        }

        /// <summary>
        /// Each read builds a new collection from an empty sequence, sorted ascending by
        /// InternalName. Callers therefore never share one instance between reads.
        /// </summary>
        public SortableObservableCollection<IToolPanelTransitionControlViewModel, string> TransitionDisplayCollection =>
            new(Enumerable.Empty<IToolPanelTransitionControlViewModel>(), t => t.InternalName, ListSortDirection.Ascending);

        public FavoritesCategoryName Category => FavoritesCategoryName.Transition;

        /// <summary>
        /// Loads the categories and selects the one saved in the config, or the first when the saved
        /// one is not offered.
        /// </summary>
        public void Initialize()
        {
            AvailableCategories = _transitionCategoryProvider.ProvideCategories().ToList();
            // The config stores the category as an int, which is cast back to the enum. A stored
            // number with no matching item simply fails the lookup below.
            var savedCategory = (Data.TransitionCategory)_config.TransitionsConfig.TransitionCategory;
            // Separator items are never selected. When the saved category is not offered, the
            // first item is used, so the provider must return at least one category or First
            // throws InvalidOperationException.
            CurrentTransitionCategoryItem = AvailableCategories.FirstOrDefault(c => !c.IsSeparator && c.Category == savedCategory)
                                            ?? AvailableCategories.First();
            // ItemsLoaded is raised only after the selection is set, so listeners see the restored
            // category.
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void CleanUp()
        {
            // Before Initialize has run, nothing is selected and the saved config value is left
            // unchanged.
            if (CurrentTransitionCategoryItem != null)
            {
                // The value is stored as an int, which Initialize reads back on the next session.
                _config.TransitionsConfig.TransitionCategory = (int)CurrentTransitionCategoryItem.Category;
            }
        }

        public void SetLastAppliedTransition(string name)
        {
            // Any name is accepted as given, including null. GetLastAppliedTransition compares
            // against it exactly.
            _lastAppliedTransitionName = name;
        }

        public IToolPanelTransitionControlViewModel GetLastAppliedTransition()
        {
            return TransitionDisplayCollection.FirstOrDefault(t => t.InternalName == _lastAppliedTransitionName);
        }

        public IFavoriteable FindItem(string id)
        {
            return TransitionDisplayCollection.FirstOrDefault(t => t.FavoriteViewModel.Id.Equals(id));
        }
    }
}
