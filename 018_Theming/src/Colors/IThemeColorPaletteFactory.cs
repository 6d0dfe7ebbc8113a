/*
 * Abstracts building the element that a color picker shows as its palette.
 */
using System.Windows;

namespace Theming.Colors
{
    public interface IThemeColorPaletteFactory
    {
        FrameworkElement Create();
    }
}
