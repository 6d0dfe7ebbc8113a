/*
 * Builds the favorites file path as Features\Favorites\Favorites.json under the application's
 * local app-data folder, asking the info gate for that folder on every read.
 */
using System;
using System.IO;
using InteropDependencies.ApplicationInfo;

namespace WPFCamtasia.Favorites;

public class FavoritesPathProvider : IFavoritesPathProvider
{
    private readonly IProgramInfoGate _programInfoGate;

    public FavoritesPathProvider(IProgramInfoGate programInfoGate)
    {
        _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
    }

    public string FilePath
    {
        get
        {
            string localAppDataPath = _programInfoGate.GetCamtasiaLocalAppDataPath();
            return Path.Combine(localAppDataPath, "Features", WPFCamtasia.Favorites.FavoritesDefines.FavoritesFolderName, WPFCamtasia.Favorites.FavoritesDefines.FavoritesFile);
        }
    }
}
