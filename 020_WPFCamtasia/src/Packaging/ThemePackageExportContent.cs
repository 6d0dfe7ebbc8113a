/*
 * Lists every theme from the theme provider as a selectable package entry. For each selected
 * entry, it queues a separate export into a .camtheme file in a Themes folder under the package
 * destination. A dictionary links each entry back to its theme, and file names are sanitized and
 * made unique within one export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SystemInterface.IO;
using Theming;
using Theming.Model;
using Theming.ThemeActions;
using WPFCamtasia.Helpers;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;
using Path = System.IO.Path;
using SharedManagedTypes;

namespace WPFCamtasia.Packaging
{
    public class ThemePackageExportContent : IPackageExportContent
    {
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeExporter _themeExporter;
        private readonly IDirectory _directory;
        /// <summary>
        /// Keyed by the entry objects built in GeneratePackageContentData and rebuilt along with
        /// them, so lookups match the entries currently listed.
        /// </summary>
        private readonly Dictionary<PackageContentData, ITheme> _packageContentToThemes = new Dictionary<PackageContentData, ITheme>();
        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public ThemePackageExportContent(IThemeProvider themeProvider, IThemeExporter themeExporter, IDirectory directory)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeExporter = themeExporter ?? throw new ArgumentNullException(nameof(themeExporter));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        public string ContentTitle
        {
            get
            {
                return Resources.IDS_Themes;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public void GeneratePackageContentData()
        {
            AvailablePackageContentViewModel.AvailableContent.Clear();
            _packageContentToThemes.Clear();
            foreach (ITheme theme in _themeProvider.GetAll())
            {
                var packageContentData = new PackageContentData(theme.Name, theme.Id, AvailablePackageContentViewModel.PackageSelectionChanged);
                // Uses indexer assignment rather than Add, so an equal key replaces the previous
                // theme instead of throwing.
                _packageContentToThemes[packageContentData] = theme;
                AvailablePackageContentViewModel.AvailableContent.Add(packageContentData);
            }
        }

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            string themesFolderPath = Path.Combine(destination, PackagingDefines.ThemesFolderName);

            // The folder is created now, synchronously, and only when something is selected.
            if (AvailablePackageContentViewModel.SelectedContentCount > 0)
            {
                _directory.CreateDirectory(themesFolderPath);
            }
            List<string> alreadyCreatedFileNames = new List<string>();
            foreach (PackageContentData contentData in
                AvailablePackageContentViewModel.AvailableContent.Where(c => c.IsSelectedForPackaging))
            {
                ITheme theme;
                // Selected entries with no mapped theme are skipped.
                if (_packageContentToThemes.TryGetValue(contentData, out theme))
                {
                    string invalidCharacters = new string(Path.GetInvalidFileNameChars());
                    string themeName = theme.Name;
                    // Characters that are invalid in file names become underscores, so a theme
                    // named A/B becomes A_B.
                    themeName = themeName.ReplaceCharacters(invalidCharacters, '_'); 

                    // Two themes that sanitize to the same name, such as A/B and A?B, still get
                    // distinct files, because each used name is recorded and checked against.
                    themeName = UniqueNameFromCollectionGenerator.GetUniqueName(themeName, alreadyCreatedFileNames);
                    alreadyCreatedFileNames.Add(themeName);
                    string themeFilePath = Path.Combine(themesFolderPath, themeName + ".camtheme");
                    // The copy is taken when the work runs, and Progress is also read at that
                    // time. The worker labels the task with the unsanitized theme name.
                    asynchronousWorker.AddWork(() => 
                        _themeExporter.ExportAsync(new List<ITheme> { theme.Copy() }, themeFilePath, asynchronousWorker.Progress), 
                        theme.Name);
                }
            }
        }
    }
}
