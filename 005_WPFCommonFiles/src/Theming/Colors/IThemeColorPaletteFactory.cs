/*
 * Declares a factory whose single method builds and returns a new WPF FrameworkElement.
 */
namespace Theming.Colors;

using System.Windows;

public interface IThemeColorPaletteFactory
{
    FrameworkElement Create();
}
