/*
 * Imports themes from .camtheme archives. Each archive is first checked by the injected zip-slip
 * function, then extracted to a temporary folder, and every .tsctheme file inside is deserialized,
 * version-checked and added. A theme whose Id already exists replaces the stored one only if the
 * conflict resolver's prompt agrees. A new theme is written into the themes folder and renamed if
 * its name is already taken. In both cases its first logo resource must resolve inside the
 * extracted folder and is copied through the logo importer before the theme is stored. The
 * interactive path reports through the ImportFailed and ImportSucceeded events, while the silent
 * path returns a bool and reports progress.
 */
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using Theming.Logo;
using Theming.Model;
using Theming.Model.JsonConversion;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Storage;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SharedManagedTypes;
using SystemInterface.IO;
using SystemInterface.IO.Compression;

namespace Theming.ThemeActions
{
    public class ThemeImporter : IThemeImporter
    {
        private readonly IZipFile _zipFile;
        private readonly IThemeSerializer _themeSerializer;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly ILogoImporter _logoImporter;
        private readonly IThemeProvider _themeProvider;
        /// <summary>
        /// Receives the archive paths and returns false to refuse the import.
        /// </summary>
        private readonly ValidateZipSlipVulnarabilityFunction _validateZipSlipVulnarabilityFunction;
        private readonly IThemePathProvider _themePathProvider;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IWindowOwnerResolver _windowOwnerResolver;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

        public event EventHandler<ThemeImportEventArgs> ImportFailed;
        public event EventHandler<ThemeImportEventArgs> ImportSucceeded;
        
        public ThemeImporter(IZipFile zipFile, IThemeSerializer themeSerializer, IFile file, IDirectory directory, ILogoImporter logoImporter, IThemeProvider themeProvider, IThemePathProvider themePathProvider, ITempDirectoryStorageManager tempDirectoryStorageManager, ValidateZipSlipVulnarabilityFunction validateZipSlipVulnarabilityFunction, IWindowOwnerResolverProvider windowOwnerResolverProvider, IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _logoImporter = logoImporter ?? throw new ArgumentNullException(nameof(logoImporter));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _validateZipSlipVulnarabilityFunction = validateZipSlipVulnarabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnarabilityFunction));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
            if (windowOwnerResolverProvider == null)
            {
                throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
            }
            // Resolved once here and passed to every conflict prompt as its owner.
            _windowOwnerResolver = windowOwnerResolverProvider.GetThemeWindowOwnerResolver();
        }

        public async Task ImportThemeFilesAsync(IEnumerable<string> camthemeFiles, IImportConflictResolver importConflictResolver)
        {
            // Archives are imported in sequence, and each is awaited before the next one starts.
            foreach (var filePath in camthemeFiles)
            {
                await ImportThemeFileAsync(filePath, importConflictResolver);
            }
        }

        public async Task ImportThemeFileAsync(string camthemeFile, IImportConflictResolver importConflictResolver)
        {
            // A refused archive returns without raising ImportFailed.
            if (!_validateZipSlipVulnarabilityFunction(new List<string>() { camthemeFile }))
            {
                return;
            }
            // Created before the try block, so an exception while creating it reaches the caller
            // instead of becoming ImportFailed.
            var temporaryThemeDirectoryName = _tempDirectoryStorageManager.CreateDirectory();
            try
            {
                await _zipFile.ExtractToDirectoryAsync(camthemeFile, temporaryThemeDirectoryName);
                // One archive can hold several themes, because ThemeExporter writes one .tsctheme
                // file per theme. Each goes through the version check and conflict handling on its
                // own.
                var themeFiles = _directory.GetFiles(temporaryThemeDirectoryName, "*.tsctheme");
                foreach (var themeFile in themeFiles)
                {
                    var theme = _themeSerializer.DeserializeTheme(_file.ReadAllText(themeFile));
                    await ImportThemeAsync(theme, themeFile, temporaryThemeDirectoryName, importConflictResolver);
                }
            }
            catch
            {
                // Any exception, including the InvalidDataException raised for a logo path outside
                // the extraction folder, raises one ImportFailed carrying the archive path. Themes
                // from the same archive that were imported before the failure stay imported.
                ImportFailed?.Invoke(this, new ThemeImportEventArgs(camthemeFile));
            }
        }

        /// <summary>
        /// Imports only the first .tsctheme file in the archive. Exceptions from extraction,
        /// deserialization or the add are not caught here and reach the caller.
        /// </summary>
        public async Task<bool> ImportThemeFileSilentlyAsync(string camthemeFile, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            if (!_validateZipSlipVulnarabilityFunction(new List<string>() { camthemeFile }))
            {
                return false;
            }
            var temporaryThemeDirectoryName = _tempDirectoryStorageManager.CreateDirectory();
            await _zipFile.ExtractToDirectoryAsync(camthemeFile, temporaryThemeDirectoryName);
            var tsctheme = _directory.GetFiles(temporaryThemeDirectoryName, "*.tsctheme").FirstOrDefault();
            var theme = _themeSerializer.DeserializeTheme(_file.ReadAllText(tsctheme));
            // A version mismatch returns false with no event; the interactive path raises
            // ImportFailed for the same case.
            if(theme.ThemeVersion != ThemeModelVersion.ModelVersion)
            {
                return false;
            }
            var isImportSuccesful = await AddThemeAsync(theme, tsctheme, temporaryThemeDirectoryName, importConflictResolver);
            progress.Report(1);
            return isImportSuccesful;
        }

        private async Task ImportThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, IImportConflictResolver importConflictResolver)
        {
           if (!ValidateTheme(theme))
           {
                return;
           }

           // False means the user declined to replace the existing theme.
           var isThemeImported = await AddThemeAsync(theme, themeFile, temporaryThemeDirectoryName, importConflictResolver);

            // A declined replacement raises neither the success nor the failure event.
            if (isThemeImported)
            {
                ImportSucceeded?.Invoke(this, new ThemeImportEventArgs(theme.Name) { ThemeId = theme.Id });
            }
        }

        /// <summary>
        /// Adds the theme to the theme model. 
        /// Prompts a dialog if a theme with the same id already exists and if the resolution is not to replace the existing theme, the theme is not imported.
        /// Theme logo is replaced if theme is replaced or a new one added.
        /// </summary>
        private async Task<bool> AddThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, IImportConflictResolver importConflictResolver)
        {
            // Matching is by Id only. A theme with the same name but a different Id is not a
            // conflict here; it is renamed later in CreateThemeAsync.
            var existingTheme = _themeProvider.GetAll().FirstOrDefault(t => t.Id == theme.Id);
            var isReplacingExistingTheme = existingTheme != null;

            bool isExistingThemeToBeReplaced = false;
            if(isReplacingExistingTheme)
            {
                // The prompt names the existing theme, not the incoming one. Declining returns
                // before any logo copy or file write.
                if (!importConflictResolver.PromptForReplacingContent(string.Format(Resources.IDS_Theme_Already_Exists, existingTheme.Name), _windowOwnerResolver))
                {
                    return false;
                }
                isExistingThemeToBeReplaced = true;
            }

            // The analytics event is recorded for replaced and new themes alike.
            await UpdateOrCreateThemeAsync(theme, themeFile, temporaryThemeDirectoryName, isExistingThemeToBeReplaced);
            _importedAnalyticsEventTracker.ImportedTheme();
            return true;
        }

        private async Task UpdateOrCreateThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, bool isExistingTheme)
        {
            // Runs first so the theme that is stored or written below already holds the copied
            // logo path rather than a path in the temporary folder.
            await UpdateThemeLogoResource(theme, temporaryThemeDirectoryName);

            if (isExistingTheme)
            {
                // On this branch the theme goes only to the provider; no file is written in this
                // method, unlike the new-theme branch.
                _themeProvider.UpdateTheme(theme);
            }
            else
            {
                await CreateThemeAsync(theme, themeFile);
            }
        }

        private async Task CreateThemeAsync(ITheme theme, string themeFile)
        {
            // Renaming happens before serialization, so the written file and the provider's theme
            // carry the same unique name.
            UpdateThemeNameIfNecessary(theme);
            // The file keeps its archive file name, which ThemeExporter sets to <id>.tsctheme,
            // inside the themes folder, and any file with that name is overwritten.
            var themeFilePath = Path.Combine(_themePathProvider.FilePath, Path.GetFileName(themeFile));
            await _file.WriteAllTextAsync(themeFilePath, _themeSerializer.SerializeTheme(theme));
            _themeProvider.AddTheme(theme);
        }

        private bool ValidateTheme(ITheme theme)
        {
            try
            {
                // A NullReferenceException while reading ThemeVersion is reported through
                // ImportFailed, the same way as a version mismatch.
                if(theme.ThemeVersion != ThemeModelVersion.ModelVersion)
                {
                    ImportFailed?.Invoke(this, new ThemeImportEventArgs(theme.Name));
                    return false;
                }
            }
            catch (NullReferenceException)
            {
                ImportFailed?.Invoke(this, new ThemeImportEventArgs(theme.Name));
                return false;
            }
            return true;
        }

        private async Task UpdateThemeLogoResource(ITheme theme, string temporaryThemeDirectoryName)
        {
            var logoResource = theme.GetResources<MediaSource>().FirstOrDefault();
            if (logoResource != null)
            {
                // Builds the full path with exactly one trailing separator, for example
                // C:\Temp\abc\. The prefix test below then cannot match a sibling folder such as
                // C:\Temp\abcd.
                var extractedThemeDirectory = Path.GetFullPath(temporaryThemeDirectoryName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // A relative path such as Logos/a.png resolves inside the folder, while
                // ..\..\x.png resolves outside it and fails the check. An absolute SourcePath
                // replaces the folder entirely in Path.Combine, so it passes only if it already
                // lies inside the folder.
                var logoPathInExtractedTheme = Path.GetFullPath(Path.Combine(extractedThemeDirectory, logoResource.Value.SourcePath));
                if (!logoPathInExtractedTheme.StartsWith(extractedThemeDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    // Thrown to abort the whole import. ImportThemeFileAsync turns it into
                    // ImportFailed, and the silent path lets it reach the caller.
                    throw new InvalidDataException(nameof(logoResource.Value.SourcePath));
                }
                var logoPath = await _logoImporter.CopyLogoToThemingDirectory(logoPathInExtractedTheme);
                // The resource is pointed at the copy returned by the importer, so it no longer
                // refers to the temporary folder.
                theme.UpdateResource(new MediaSource(logoPath), logoResource.Name);
            }
        }

        private void UpdateThemeNameIfNecessary(ITheme theme)
        {
            var usedThemeNames = from themeName in _themeProvider.GetAll()
                                 select themeName.Name;

            // Only a clash triggers renaming, and the generator is given every name in use.
            if (usedThemeNames.Contains(theme.Name))
            {
                theme.Name = UniqueNameFromCollectionGenerator.GetUniqueName(theme.Name, usedThemeNames);
            }
        }
    }

    /// <summary>
    /// ThemeName holds the archive path when a whole archive fails and the theme's name otherwise.
    /// ThemeId is set only on ImportSucceeded.
    /// </summary>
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
