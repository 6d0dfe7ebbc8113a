/*
 * Loads every theme file in a folder by reading each file's text through IFile and turning it into
 * an ITheme with the serializer. Each theme is paired with its file name and the raw text it came
 * from. That pairing gives the same shape ThemeFileRepository takes to write a theme back.
 * ReadThemeFromDisk does the same for a single file path without recording any name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SystemInterface.IO;
using Theming.Model;
using Theming.Model.JsonConversion;

namespace Theming
{
    /// <summary>
    /// Reads the "*.tsctheme" files of a folder; each file's name without extension is the theme Id.
    /// </summary>
    public class ThemeReader : IThemeReader
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IThemeSerializer _themeSerializer;

        public ThemeReader(IDirectory directory, IFile file, IThemeSerializer themeSerializer)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
        }

        public Dictionary<ITheme, ThemeFileInfo> GetThemesInDirectory(string directory)
        {
            var themes = new Dictionary<ITheme, ThemeFileInfo>();
            // A missing folder gives an empty dictionary instead of an exception, so callers can
            // treat "no folder" as "no themes".
            if (!_directory.Exists(directory))
            {
                return themes;
            }

            // Only files whose names end in the theme extension are picked up; the search is not
            // recursive.
            foreach (var themeFile in _directory.GetFiles(directory, "*" + ThemeFileExtensionConstants.ThemeFileExtension))
            {
                var fileContents = _file.ReadAllText(themeFile);
                var theme = _themeSerializer.DeserializeTheme(fileContents);
                // Dictionary.Add throws ArgumentException if two files deserialize to themes that
                // are equal under ITheme's equality, and the themes read so far are not returned.
                themes.Add(theme, new ThemeFileInfo { FileName = Path.GetFileNameWithoutExtension(themeFile), FileContents = fileContents });
            }
            return themes;
        }

        public ITheme ReadThemeFromDisk(string themeFilePath)
        {
            // No extension or existence check is made here; whatever IFile and the serializer do
            // with a bad path or bad text is what the caller sees.
            return _themeSerializer.DeserializeTheme(_file.ReadAllText(themeFilePath));
        }
    }
}
