/*
 * Exposes one read-only file path string for favorites storage.
 */
namespace WPFCamtasia.Favorites
{
    public interface IFavoritesPathProvider
    {
        string FilePath { get; }
    }
}
