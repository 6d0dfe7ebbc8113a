/*
 * Supplies one string identifier through a parameterless GetId call.
 */
namespace WPFCamtasia.Favorites
{
    public interface IFavoritesIdProvider
    {
        string GetId();
    }
}
