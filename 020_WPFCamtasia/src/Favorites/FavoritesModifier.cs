/*
 * Adds and removes favorite ids in the repository's in-memory data, then writes the whole data
 * back through the repository and raises FavoritesDataChanged describing the change. Lists are
 * replaced with new sequences built by Concat or Except rather than edited in place. A category
 * entry is created on its first add and dropped once its last item is removed. Duplicate adds, and
 * removals from a missing category or of a missing item, throw FavoritesModifierException before
 * anything is written.
 */
using System;
using System.Linq;
using NeverTranslateNS;
using WPFCommonFiles.Favorites;

namespace WPFCamtasia.Favorites;

public class FavoritesModifier : IFavoritesModifier
{
    private readonly IFavoritesRepository _favoritesRepository;

    public event EventHandler<FavoritesDataChangedEventArgs> FavoritesDataChanged;

    public FavoritesModifier(IFavoritesRepository favoritesRepository)
    {
        _favoritesRepository = favoritesRepository ?? throw new ArgumentNullException(nameof(favoritesRepository));
    }

    public void Add(FavoritesCategoryName category, string id)
    {
        var favoritesCategory = _favoritesRepository.FavoritesData.Favorites.FirstOrDefault(fc => fc.Category.Equals(category));
        
        if (favoritesCategory != null)
        {
            // String Equals compares ordinally and case-sensitively, so "a" and "A" count as
            // different items.
            if (favoritesCategory.Items.Any(i => i.Id.Equals(id)))
                throw new FavoritesModifierException(NeverTranslateClass.NeverTranslate("Favorites item already exists"));

            favoritesCategory.Items = favoritesCategory.Items.Concat(new [] { new FavoritesItem { Id = id } });
        }
        else
        {
            // A category with no entry yet is appended with the new id as its only item.
            _favoritesRepository.FavoritesData.Favorites = _favoritesRepository.FavoritesData.Favorites.Concat(new FavoritesCategory[] { new FavoritesCategory
            {
                Category = category,
                Items = new [] { new FavoritesItem{Id = id} }
            } });
        }

        var eventArgs = new FavoritesDataChangedEventArgs
        {
            Action = FavoritesDataChangedAction.Added,
            Category = category,
            ItemId = id
        };

        this.UpdateFavorites(eventArgs);
    }


    public void Remove(FavoritesCategoryName category, string id)
    {
        var favoritesCat = _favoritesRepository.FavoritesData.Favorites.FirstOrDefault(fc => fc.Category.Equals(category));
        if (favoritesCat == null)
            throw new FavoritesModifierException(NeverTranslateClass.NeverTranslate("Category does not exist"));

        var item = favoritesCat.Items.FirstOrDefault(c => c.Id.Equals(id));

        if (item == null)
            throw new FavoritesModifierException(NeverTranslateClass.NeverTranslate("Item does not exist in this category"));

        favoritesCat.Items = favoritesCat.Items.Except(new[] { item });

        // Removing the last id also drops the category entry; e.g. a category holding only "x"
        // disappears when "x" is removed, so no empty category is saved.
        if (!favoritesCat.Items.Any())
        {
            _favoritesRepository.FavoritesData.Favorites = _favoritesRepository.FavoritesData.Favorites.Except(new FavoritesCategory[] { favoritesCat });
        }

        var eventArgs = new FavoritesDataChangedEventArgs
        {
            Action = FavoritesDataChangedAction.Removed,
            Category = category,
            ItemId = id
        };

        this.UpdateFavorites(eventArgs);
    }

    private void UpdateFavorites(FavoritesDataChangedEventArgs favoritesDataChangedEventArgs)
    {
        // The write comes before the event, so handlers run after the data is saved; if the write
        // throws, the event is not raised.
        _favoritesRepository.Update();

        FavoritesDataChanged?.Invoke(this, favoritesDataChangedEventArgs);
    }
}
