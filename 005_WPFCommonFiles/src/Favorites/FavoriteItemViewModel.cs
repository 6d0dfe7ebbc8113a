/*
 * Tracks whether one item in one favorites category is favorited. Toggling through
 * IsFavoritedCommand asks the shared modifier to add or remove the item. The flag itself changes
 * only when the modifier raises FavoritesDataChanged for the same category and id, so every view
 * model for that item stays in step.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using NeverTranslateNS;
using ObsaDex.Win32;

namespace WPFCommonFiles.Favorites
{
    public class FavoriteItemViewModel : ViewModelBase, IFavoriteItemViewModel
    {
        public string Id { get; }
        private readonly IFavoritesModifier _modifier;
        private readonly FavoritesCategoryName _category;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private bool _isFavorited;
        private ICommand _IsFavoritedCommand;

        public FavoriteItemViewModel(FavoritesCategoryName favoritesCategory,
                                     IFavoritesModifier favoritesModifier,
                                     string id,
                                     IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
        {
            _category = favoritesCategory;
            _modifier = favoritesModifier ?? throw new ArgumentNullException("favoritesModifier should not be null".NeverTranslate());
            Id = id ?? throw new ArgumentNullException("id should not be null".NeverTranslate());
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));

            _modifier.FavoritesDataChanged += OnFavoritesDataChanged;
        }

        private void OnFavoritesDataChanged(object sender, FavoritesDataChangedEventArgs e)
        {
            // Events for other items or categories are ignored. A matching event with any action
            // other than Added clears the flag.
            if (e.Category != _category || e.ItemId != Id)
            {
                return;
            }

            IsFavorited = e.Action == FavoritesDataChangedAction.Added;
        }

        public bool IsFavorited
        {
            get
            {
                return _isFavorited;
            }

            set
            {
                SetProperty(ref _isFavorited, value);
            }
        }

        public ICommand IsFavoritedCommand
        {
            get
            {
                // Created on first use, and always executable.
                return _IsFavoritedCommand ?? (_IsFavoritedCommand = new RelayCommand<bool>(SetIsFavorited, _ => true));
            }
        }

        /// <summary>
        /// Does not set IsFavorited itself, because the flag follows the modifier's change event.
        /// </summary>
        private void SetIsFavorited(bool isFavorited)
        {
            var action = isFavorited ? (Action<FavoritesCategoryName, string>) _modifier.Add : _modifier.Remove;

            try
            {
                action(_category, Id);
            }
// ReSharper disable once EmptyGeneralCatchClause
            catch (FavoritesModifierException)
            {
            }

            // Analytics records a favoriting whenever one was requested, including when the add
            // threw.
            if (isFavorited)
                _editingAnalyticsEventTrackerTracker.FavoritedItem();
        }
    }
}
