/*
 * Keeps a theme folder path set at construction and exposes it through two interfaces.
 */
namespace Theming
{
    public interface IThemeDirectoryProvider
    {
        string ThemeFolderPath { get; }
    }

    public class ThemeDirectoryProvider : IThemeDirectoryProvider, IThemePathProvider
    {
        public ThemeDirectoryProvider(string themeFolderPath)
        {
            ThemeFolderPath = themeFolderPath;
        }

        public string ThemeFolderPath { get; }

        /// <summary>
        /// Visible only through an IThemePathProvider reference, and returns the folder path.
        /// </summary>
        string IThemePathProvider.FilePath => ThemeFolderPath;
    }
}
