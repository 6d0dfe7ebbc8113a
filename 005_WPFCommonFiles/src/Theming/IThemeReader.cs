namespace Theming;

using System.Collections.Generic;
using Model;

/// <summary>
/// Loads themes from disk. GetThemesInDirectory returns an empty dictionary rather than null when
/// nothing is found, so callers can enumerate it directly.
/// </summary>
public interface IThemeReader
{
    /// <summary>
    /// Gets a dictionary of themes in the given directory, mapped to their file info,
    /// or an empty dictionary if no themes are found.
    /// </summary>
    /// <param name="directory">Directory from which to get themes.</param>
    /// <returns>Dictionary of themes in the given directory mapped to their file info,
    /// or an empty dictionary if no themes are found.</returns>
    Dictionary<ITheme, ThemeFileInfo> GetThemesInDirectory(string directory);

    /// <summary>
    /// Reads a theme from the given file.
    /// </summary>
    /// <param name="themeFilePath">Theme file path.</param>
    /// <returns>The theme in the given file.</returns>
    ITheme ReadThemeFromDisk(string themeFilePath);
}
