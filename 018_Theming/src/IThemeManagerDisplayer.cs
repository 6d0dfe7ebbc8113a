/*
 * Exposes the command that shows the theme manager.
 */
using System.Windows.Input;

namespace Theming
{
    public interface IThemeManagerDisplayer
    {
        ICommand DisplayThemeManagerCommand { get; }
    }
}
