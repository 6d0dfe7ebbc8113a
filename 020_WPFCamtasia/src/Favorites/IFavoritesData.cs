/*
 * Versioned favorites data whose categories are read and replaced as one enumerable.
 */
using System.Collections.Generic;
using WPFCommonFiles.FileAccessor;

namespace WPFCamtasia.Favorites
{
    public interface IFavoritesData : IVersioned
    {
        IEnumerable<FavoritesCategory> Favorites
        {
            get;
            set;
        }
    }
}
