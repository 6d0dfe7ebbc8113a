/*
 * Carries the theme name, or the archive path on failures, plus the imported theme's Id.
 */
using System;

namespace Theming.ThemeActions
{
    public class ThemeImportEventArgs : EventArgs
    {
        public ThemeImportEventArgs(string themeName)
        {
            ThemeName = themeName;
        }

        public string ThemeName { get; }
        public Guid ThemeId { get; set; }
    }
}
