/*
 * Holds the favorites data in memory and reads or writes it through a file accessor at the
 * provided path. It starts with empty data, so callers can use FavoritesData before Load. Load
 * replaces the data with the file's contents, or with empty data when the file is absent or its
 * contents fail the checks, and raises FavoritesLoaded afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.FileAccessor;
using SystemInterface.IO;

namespace WPFCamtasia.Favorites;

public class FavoritesRepository : IFavoritesRepository
{
    private readonly IFile _file;
    private readonly IFileAccessor<IFavoritesData> _favoritesFileAccessor;
    private readonly IFavoritesPathProvider _favoritesPathProvider;

    public FavoritesRepository(IFile file, IFileAccessor<IFavoritesData> favoritesFileAccessor, IFavoritesPathProvider favoritesPathProvider)
    {
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _favoritesFileAccessor = favoritesFileAccessor ?? throw new ArgumentNullException(nameof(favoritesFileAccessor));
        _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));

        this.FavoritesData = CreateEmptyFavoritesData();
    }

    public IFavoritesData FavoritesData { get; private set; }

    public event EventHandler FavoritesLoaded;

    public void Load()
    {
        try
        {
            if (_file.Exists(_favoritesPathProvider.FilePath))
            {
                FavoritesData = _favoritesFileAccessor.Read(_favoritesPathProvider.FilePath, FavoritesDefines.Version);
                // Data missing its version or category list, listing the same category twice, or
                // holding a category without an item list is discarded in favor of empty data;
                // e.g. two entries for one category reset all favorites.
                if (FavoritesData.Version == null || FavoritesData.Favorites == null
                    || FavoritesData.Favorites.GroupBy(c => c.Category).Any(g => g.Count() > 1)
                    || this.FavoritesData.Favorites.Any(f => f.Items == null)) 
                {
                    FavoritesData = CreateEmptyFavoritesData();
                }
            }
            else
            {
                FavoritesData = CreateEmptyFavoritesData();
            }
        
        }
        finally
        {
            // Raised in finally so listeners run even when Read throws; the exception still
            // propagates after the event.
            FavoritesLoaded?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Update()
    {
        // Writes the whole current data set, so callers change FavoritesData first and then call
        // this.
        _favoritesFileAccessor.Write(FavoritesData, _favoritesPathProvider.FilePath);
    }
    private FavoritesData CreateEmptyFavoritesData()
    {
        return new FavoritesData()
        {
            Version = FavoritesDefines.Version,
            Favorites = new List<FavoritesCategory>(),
        };
    }
}
