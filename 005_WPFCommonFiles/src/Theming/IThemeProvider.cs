using System;
using System.Collections.Generic;
using Theming.Model;

namespace Theming
{
    /// <summary>
    /// Provides theme objects.
    /// </summary>
    public interface IThemeProvider
    {
        /// <summary>
        /// Get all of the known themes.
        /// </summary>
        /// <returns>All known themes.</returns>
        IEnumerable<ITheme> GetAll();

        /// <summary>
        /// Add a new theme.
        /// </summary>
        /// <param name="theme">Theme to add.</param>
        void AddTheme(ITheme theme);

        /// <summary>
        /// Remove a specified theme.
        /// </summary>
        /// <param name="theme">Theme to remove.</param>
        void RemoveTheme(ITheme theme);

        /// <summary>
        /// Update a theme.
        /// </summary>
        /// <param name="theme">Theme to update.</param>
        void UpdateTheme(ITheme theme);

        /// <summary>
        /// Updates all themes that have been changed since the last save.
        /// This includes adding resources or tags to the theme.
        /// </summary>
        void UpdateAllChangedThemes();

        /// <summary>
        /// Updates the given themes and their file infos.
        /// </summary>
        /// <param name="themeToFileInfoDictionary">A dictionary mapping (modified) themes to their modified file infos.</param>
        void UpdateThemes(Dictionary<ITheme, ThemeFileInfo> themeToFileInfoDictionary);

        /// <summary>
        /// Loads previously-saved themes from the data source.
        /// </summary>
        void LoadThemesFromRepository();

        /// <summary>
        /// Raised when the list of available themes is changed.
        /// </summary>
        event EventHandler<ThemeListUpdatedEventArgs> ThemeListUpdated;
    }
}
