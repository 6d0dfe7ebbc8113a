using System;

namespace WPFCamtasia.Favorites
{
    /// <summary>
    /// Call Load before reading FavoritesData; FavoritesLoaded is raised once loading is done.
    /// </summary>
    public interface IFavoritesRepository
    {
        /// <summary>
        /// Update writes both the in-session copy and permanent storage, so changes made here are
        /// not saved until it is called.
        /// </summary>
        IFavoritesData FavoritesData { get; }

        /// <summary>
        /// Method used to load data for favorites.
        /// </summary>
        void Load();
        
        /// <summary>
        /// Method used to update data in session and permanent storage.
        /// </summary>
        void Update();
        
        /// <summary>
        /// An event raised by favorites repository that favorites has been loaded.
        /// </summary>
        event EventHandler FavoritesLoaded;
    }
}
