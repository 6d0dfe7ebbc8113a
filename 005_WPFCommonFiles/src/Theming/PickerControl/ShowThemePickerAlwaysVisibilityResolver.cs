/*
 * Visibility resolver with a fixed answer of true, so the picker is always shown.
 */
namespace Theming.PickerControl
{
    public class ShowThemePickerAlwaysVisibilityResolver : IThemePickerVisibilityResolver
    {
        public bool ShouldShowThemePicker => true;
    }
}
