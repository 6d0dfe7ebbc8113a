// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    /// <summary>
    /// Implemented by items that expose an IFavoriteItemViewModel for favorites.
    /// </summary>
    public interface IFavoriteable
    {
        IFavoriteItemViewModel FavoriteViewModel { get; }
    }
}
