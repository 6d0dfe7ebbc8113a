/*
 * A favoritable item: its id, a settable favorited flag, and a command for that flag.
 */
using System.Windows.Input;

// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Favorites
{
    public interface IFavoriteItemViewModel
    {
        string Id { get; }

        bool IsFavorited { get; set; }

        ICommand IsFavoritedCommand { get; }
    }
}
