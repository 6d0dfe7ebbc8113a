namespace Theming.Model;

/// <summary>
/// Factory for creating themes.
/// </summary>
public interface IThemeFactory
{
    /// <summary>
    /// Create a theme with the specified name.
    /// </summary>
    /// <param name="name">Name of the theme.</param>
    /// <returns>A new theme.</returns>
    ITheme CreateTheme(string name);

    /// <summary>
    /// Create a default theme.
    /// </summary>
    /// <param name="mediaFolderForTheming">The media folder for theming.</param>
    /// <returns>A new default theme.</returns>
    ITheme CreateDefaultTheme(string mediaFolderForTheming);

    /// <summary>
    /// Create a random, newly generated theme.
    /// </summary>
    /// <param name="name">Name of the theme.</param>
    /// <returns>A new random theme with the given name.</returns>
    ITheme CreateRandomTheme(string name);

    /// <summary>
    /// Create an empty theme.
    /// </summary>
    /// <returns>A new empty theme.</returns>
    ITheme CreateEmptyTheme();
}
