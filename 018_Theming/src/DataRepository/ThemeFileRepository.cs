/*
 * Writes, overwrites and deletes theme files through the injected IFile. Each path is built from
 * the folder the path provider gives, the theme's file name and the theme extension. Adding and
 * updating are the same whole-file write, so adding a name that already exists replaces that file.
 */
using System;
using System.IO;
using SystemInterface.IO;

namespace Theming.DataRepository
{
    /// <summary>
    /// Keeps each theme as one "&lt;FileName&gt;.tsctheme" file in the themes folder.
    /// </summary>
    public class ThemeFileRepository : IDataRepository
    {
        private readonly IFile _file;
        private readonly IThemePathProvider _themePathProvider;

        public ThemeFileRepository(IFile file, IThemePathProvider themePathProvider)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
        }

        public string GetFullPathForTheme(string themeFileName)
        {
            // The provider's folder is read on every call, so a folder change takes effect on the
            // next call; for example, folder C:\Themes and name Dark give C:\Themes\Dark followed
            // by the extension.
            return Path.Combine(_themePathProvider.FilePath, themeFileName + ThemeFileExtensionConstants.ThemeFileExtension);
        }

        public void AddNewFile(ThemeFileInfo themeFileInfo)
        {
            _file.WriteAllText(GetFullPathForTheme(themeFileInfo.FileName), themeFileInfo.FileContents);
        }

        public void RemoveFile(ThemeFileInfo themeFileInfo)
        {
            // Only FileName is used to find the file; FileContents plays no part in a delete.
            _file.Delete(GetFullPathForTheme(themeFileInfo.FileName));
        }

        public void UpdateFile(ThemeFileInfo themeFileInfo)
        {
            _file.WriteAllText(GetFullPathForTheme(themeFileInfo.FileName), themeFileInfo.FileContents);
        }
    }
}
