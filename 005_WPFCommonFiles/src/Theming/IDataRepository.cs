namespace Theming;

/// <summary>
/// This interface defines the methods for handling commands in the Theme Manager dialog.
/// It provides abstract methods for querying the path to a theme file, adding a new theme file, removing a theme file, and updating the properties of an existing theme file.
/// </summary>
public interface IDataRepository
{
    /// <summary>
    /// Returns the path to the theme file based on the provided file name.
    /// </summary>
    /// <param name="themeFileName">The name of the theme file.</param>
    /// <returns>The path to the theme file.</returns>
    string GetFullPathForTheme(string themeFileName);

    /// <summary>
    /// Adds a new file to the repository.
    /// </summary>
    /// <param name="themeFileInfo">The file to add.</param>
    void AddNewFile(ThemeFileInfo themeFileInfo);

    /// <summary>
    /// Removes a file from the repository.
    /// </summary>
    /// <param name="themeFileInfo">The file to remove.</param>
    void RemoveFile(ThemeFileInfo themeFileInfo);

    /// <summary>
    /// Updates an existing file in the repository.
    /// </summary>
    /// <param name="themeFileInfo">The file to update.</param>
    void UpdateFile(ThemeFileInfo themeFileInfo);
}
