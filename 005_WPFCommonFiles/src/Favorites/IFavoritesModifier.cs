/*
 * Adds or removes an id within a favorites category, and exposes FavoritesDataChanged for
 * listeners.
 */
using System;

// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    public interface IFavoritesModifier
    {
        event EventHandler<FavoritesDataChangedEventArgs> FavoritesDataChanged;
        void Add(FavoritesCategoryName category, string id);
        void Remove(FavoritesCategoryName category, string id);
    }
}
