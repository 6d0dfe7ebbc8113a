using System;
using System.Collections.ObjectModel;
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.Favorites
{
    /// <summary>
    /// Interface for view models that provide a collection of favoriteable items per category.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IFavoriteable"/> this view model provides.</typeparam>
    public interface IFavoritesCategoryViewModel<T> where T: IFavoriteable
    {
        /// <summary>
        /// Object that instructs how we find items in the app.
        /// </summary>
        IFavoriteItemsFinder Finder { get; }

        /// <summary>
        /// Favoriteable items for the category.
        /// </summary>
        ObservableCollection<T> Items { get; }

        /// <summary>
        /// Event that is raised after <see cref="Items"/> has been set.
        /// </summary>
        event EventHandler CategoryItemsLoaded;

        /// <summary>
        /// Populates <see cref="Items"/> with the data to display.
        /// </summary>
        void LoadItems();
    }
}
