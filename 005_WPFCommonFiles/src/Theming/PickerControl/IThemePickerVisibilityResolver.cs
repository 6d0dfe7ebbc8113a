namespace Theming.PickerControl;

/// <summary>
/// Handles resolving the IsVisible property of a ThemePickerViewModel
/// </summary>
public interface IThemePickerVisibilityResolver
{
    /// <summary>
    /// Whether or not the Theme Picker should be visible.
    /// </summary>
    bool ShouldShowThemePicker { get; }
}
