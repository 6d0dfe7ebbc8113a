// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    public enum FavoritesDataChangedAction
    {
        Added,
        Removed
    }
}
