// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    /// <summary>
    /// Accepts finders of favorite items through AttachFinder, and has a Cleanup step.
    /// </summary>
    public interface IFavoritesViewModel
    {
        void AttachFinder(IFavoriteItemsFinder favoriteItemsFinder);
        void Cleanup();
    }
}
