/*
 * Reads a directory and maps each theme found there to its file information.
 */
using System.Collections.Generic;
using Theming.Model;

namespace Theming
{
    public interface IThemeReader
    {
        Dictionary<ITheme, ThemeFileInfo> GetThemesInDirectory(string directory);
    }
}
