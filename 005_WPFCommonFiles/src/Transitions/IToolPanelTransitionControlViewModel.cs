/*
 * View model for one transition entry: its internal name, its category, favorite support, and a
 * command that applies it to the selected media.
 */
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;

namespace WPFCommonFiles.Transitions
{
    public interface IToolPanelTransitionControlViewModel : IFavoriteable
    {
        string InternalName { get; }

        ICommand AddTransitionToSelectedMediaCommand { get; }
        TransitionCategory Category { get; }
    }
}
