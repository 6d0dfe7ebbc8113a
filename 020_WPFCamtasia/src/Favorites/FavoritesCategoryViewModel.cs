/*
 * Keeps an observable list of the favorited items for one category, resolved through a finder.
 * Each time the finder raises ItemsLoaded, the list is cleared and rebuilt from the repository's
 * current data. Stored ids are turned into items by the finder, found items are marked as
 * favorited, and CategoryItemsLoaded fires once the list is complete. Ids the finder cannot
 * resolve are skipped.
 */
namespace WPFCamtasia.Favorites;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.Favorites;
using WPFCommonViewModel.ViewModel;

public class FavoritesCategoryViewModel<T> : ViewModelBase, IFavoritesCategoryViewModel<T> where T : class, IFavoriteable
{
    private readonly IFavoritesRepository _favoritesRepository;
    public event EventHandler CategoryItemsLoaded;

    /// <summary>
    /// Re-queried on every access, so it reflects the repository's data after a reload or edit;
    /// null when the category has no entry.
    /// </summary>
    private IFavoritesCategory _favoritesCategory
    {
        get
        {
            return _favoritesRepository.FavoritesData.Favorites
                .FirstOrDefault(f => f.Category == this.Finder.Category);
        }
    }

    public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

    public FavoritesCategoryViewModel(IFavoriteItemsFinder finder, IFavoritesRepository favoritesRepository)
    {
        this.Finder = finder ?? throw new ArgumentNullException(nameof(finder));
        _favoritesRepository = favoritesRepository ?? throw new ArgumentNullException(nameof(favoritesRepository));

        this.Finder.ItemsLoaded += this.OnItemsLoaded;
    }

    private void OnItemsLoaded(object sender, EventArgs e)
    {
        this.LoadItems();
    }
    
    public void LoadItems()
    {
        this.Items.Clear();

        if (_favoritesCategory == null)
        {
            return;
        }

        foreach (var item in _favoritesCategory.Items)
        {
            var favoriteable = this.Finder.FindItem(item.Id);
            if (favoriteable != null)
            {
                favoriteable.FavoriteViewModel.IsFavorited = true;
                this.Items.Add(favoriteable as T);
            }
        }
        // Not raised when the category has no entry, since that path returns early with an empty
        // list.
        CategoryItemsLoaded?.Invoke(this, EventArgs.Empty);
    }

    public IFavoriteItemsFinder Finder { get; }
}
