namespace Theming.PickerControl;

/// <summary>
/// Factory for creating theme pickers.
/// </summary>
public interface IThemePickerFactory
{
    /// <summary>
    /// Create a callout theme picker.
    /// </summary>
    /// <returns>A new callout theme picker.</returns>
    IThemePickerViewModel CreateCalloutThemePicker();

    /// <summary>
    /// Create a theme picker for quick properties.
    /// </summary>
    /// <returns>A new quick properties theme picker.</returns>
    IThemePickerViewModel CreateQuickPropertiesThemePicker();

    /// <summary>
    /// Create a theme picker.
    /// </summary>
    /// <returns>A new theme picker.</returns>
    IThemePickerViewModel CreateThemePicker();
}
