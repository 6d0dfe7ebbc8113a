/*
 * Finds a favoriteable item by id within a single category, and exposes an ItemsLoaded event.
 */
using System;

// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    public interface IFavoriteItemsFinder
    {
        IFavoriteable FindItem(string id);

        FavoritesCategoryName Category { get; }

        event EventHandler ItemsLoaded;
    }
}
