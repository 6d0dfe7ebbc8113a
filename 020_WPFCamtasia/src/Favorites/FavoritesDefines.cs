/*
 * Names of the favorites file and folder, and the format version 1.0.0, used for new data and
 * passed when reading.
 */
using System;

namespace WPFCamtasia.Favorites;

public static class FavoritesDefines
{
    public const string FavoritesFile = "Favorites.json";

    public const string FavoritesFolderName = "Favorites";

    public static Version Version
    {
        get
        {
            return new Version(1, 0, 0);
        }
    }
}
