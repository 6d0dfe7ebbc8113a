/*
 * Contract for the set of themes, covering listing, add, remove and update, bulk updates, and
 * reloading from the repository. ThemePickerViewModel rebuilds its menu whenever ThemeListUpdated
 * fires.
 */
using System.Collections.Generic;
using Theming.Model;

namespace Theming
{
    public interface IThemeProvider
    {
        IEnumerable<ITheme> GetAll();
        void AddTheme(ITheme theme);
        void RemoveTheme(ITheme theme);
        void UpdateTheme(ITheme theme);
        void UpdateAllChangedThemes();
        void UpdateThemes(Dictionary<ITheme, ThemeFileInfo> themes);
        void LoadThemesFromRepository();

        event System.EventHandler<ThemeListUpdatedEventArgs> ThemeListUpdated;
    }
}
