using System.Collections.Generic;
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.Favorites
{
    /// <summary>
    /// Items is get-only so that serialization picks it up; adding a setter or removing the get
    /// accessor changes what gets saved.
    /// </summary>
    public interface IFavoritesCategory
    {
        /// <summary> 
        /// The category name 
        /// </summary>
        FavoritesCategoryName Category { get; }

        /// <summary> 
        /// The match requirements for the category.
        /// Must be implemented as a GET only property so that it can be serialized, do not remove the "get" keyword.
        /// </summary>
        IEnumerable<FavoritesItem> Items { get; }
    }
}
