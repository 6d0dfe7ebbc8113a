/*
 * Answers whether a theme picker should be shown.
 */
using Theming.Model;

namespace Theming.PickerControl
{
    public interface IThemePickerVisibilityResolver
    {
        bool ShouldShowThemePicker { get; }
    }
}
