namespace Theming.PickerControl
{
    /// <summary>
    /// Factory for creating IThemePickerVisibilityResolvers.
    /// </summary>
    public interface IThemePickerVisibilityResolverFactory
    {
        /// <summary>
        /// Create a quick properties theme picker visibility resolver.
        /// </summary>
        /// <returns>A quick properties theme picker visibility resolver.</returns>
        IThemePickerVisibilityResolver CreateQuickPropertiesThemePickerVisibilityResolver();

        /// <summary>
        /// Create a theme picker visibility resolver that always shows the theme picker.
        /// </summary>
        /// <returns>A theme picker visibility resolver that always shows the theme picker.</returns>
        IThemePickerVisibilityResolver CreateShowThemePickerAlwaysVisibilityResolver();
    }
}
