/*
 * Imports themes from ".camtheme" archives. Each archive path is first checked by the injected
 * validation function, then extracted into a managed temporary folder, and every ".tsctheme" file
 * inside is deserialized, version-checked and added. A theme whose Id already exists is replaced
 * only if the user agrees through the conflict resolver. Otherwise the new theme is renamed if its
 * name clashes, written to the theme folder and registered with the provider. Logo files are
 * copied out of the extracted folder before a theme is stored. Results surface as ImportFailed and
 * ImportSucceeded events, or as a boolean from the silent variant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using Theming.Logo;
using Theming.Model;
using Theming.Model.JsonConversion;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Storage;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;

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
        private readonly ValidateZipSlipVulnarabilityFunction _validateZipSlipVulnerabilityFunction;
        private readonly IThemePathProvider _themePathProvider;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IWindowOwnerResolver _windowOwnerResolver;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

        /// <summary>
        /// Raised with the archive path when extraction or processing throws, and with the theme's
        /// name when its version does not match.
        /// </summary>
        public event EventHandler<ThemeImportEventArgs> ImportFailed;
        /// <summary>
        /// Raised with the theme's name and Id after a theme is added or replaced.
        /// </summary>
        public event EventHandler<ThemeImportEventArgs> ImportSucceeded;

        public ThemeImporter(IZipFile zipFile, IThemeSerializer themeSerializer, IFile file, IDirectory directory, ILogoImporter logoImporter,
            IThemeProvider themeProvider, IThemePathProvider themePathProvider, ITempDirectoryStorageManager tempDirectoryStorageManager,
            ValidateZipSlipVulnarabilityFunction validateZipSlipVulnerabilityFunction, IWindowOwnerResolverProvider windowOwnerResolverProvider, IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _logoImporter = logoImporter ?? throw new ArgumentNullException(nameof(logoImporter));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _validateZipSlipVulnerabilityFunction = validateZipSlipVulnerabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnerabilityFunction));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
            if (windowOwnerResolverProvider == null)
            {
                throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
            }
            // The resolver is fetched once here and then passed to every replace prompt.
            _windowOwnerResolver = windowOwnerResolverProvider.GetThemeWindowOwnerResolver();

        }

        /// <summary>
        /// Archives are imported one after another. Exceptions thrown while extracting or
        /// processing an archive are caught inside each call, so a failing archive raises
        /// ImportFailed and the loop moves on.
        /// </summary>
        public async Task ImportThemeFilesAsync(IEnumerable<string> camthemeFiles, IImportConflictResolver importConflictResolver)
        {
            foreach (var themeFile in camthemeFiles)
            {
                await ImportThemeFileAsync(themeFile, importConflictResolver);
            }
        }

        public async Task ImportThemeFileAsync(string camthemeFile, IImportConflictResolver importConflictResolver)
        {
            // An archive rejected by the validation function is skipped without raising any event.
            if (!_validateZipSlipVulnerabilityFunction(new[] {camthemeFile}))
            {
                return;
            }

            var temporaryThemeDirectoryName = string.Empty;
            try
            {
                // Created inside the try, so a failure here is also reported as ImportFailed. The
                // finally block then deletes the folder even when a later step throws.
                temporaryThemeDirectoryName = _tempDirectoryStorageManager.CreateDirectory();

                await _zipFile.ExtractToDirectoryAsync(camthemeFile, temporaryThemeDirectoryName);
                var themeFiles = _directory.GetFiles(temporaryThemeDirectoryName, "*.tsctheme");
                // Files are processed in the order GetFiles returns them. An exception from one
                // file stops the remaining files of this archive and raises a single ImportFailed.
                foreach (var themeFile in themeFiles)
                    {
                        var theme = _themeSerializer.DeserializeTheme(_file.ReadAllText(themeFile));
                        await ImportThemeAsync(theme, themeFile, temporaryThemeDirectoryName, importConflictResolver);
                    }
            }
            catch
            {
                // Here ThemeName carries the archive path, not a theme name.
                ImportFailed?.Invoke(this, new ThemeImportEventArgs(camthemeFile));
            }
            finally
            {
                _tempDirectoryStorageManager.DeleteDirectory(temporaryThemeDirectoryName);
            }
        }

        /// <summary>
        /// Non-interactive variant for one archive: no events are raised and only the first
        /// .tsctheme file is used. It returns true only when the version matches and AddThemeAsync
        /// adds or replaces the theme.
        /// </summary>
        public async Task<bool> ImportThemeFileSilentlyAsync(string camthemeFile, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            if (!_validateZipSlipVulnerabilityFunction(new[] {camthemeFile}))
            {
                return false;
            }

            var temporaryThemeDirectoryName = _tempDirectoryStorageManager.CreateDirectory();
            await _zipFile.ExtractToDirectoryAsync(camthemeFile, temporaryThemeDirectoryName);
            var themeFile = _directory.GetFiles(temporaryThemeDirectoryName, "*.tsctheme").FirstOrDefault();

            var theme = _themeSerializer.DeserializeTheme(_file.ReadAllText(themeFile));
            var success = false;
            // A version mismatch leaves success false and reports no progress.
            if (theme.ThemeVersion == ThemeModelVersion.ModelVersion)
            {
                success = await AddThemeAsync(theme, themeFile, temporaryThemeDirectoryName, importConflictResolver);
                // Reports 1 once the add attempt finishes, including when the user declined a
                // replace.
                progress.Report(1);
            }
            _tempDirectoryStorageManager.DeleteDirectory(temporaryThemeDirectoryName);
            return success;
        }

        private async Task ImportThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, IImportConflictResolver importConflictResolver)
        {
            // ValidateTheme itself raises ImportFailed on a mismatch, so this path only returns.
            if (!ValidateTheme(theme))
            {
                return;
            }

            // A declined replace returns false and raises no event.
            if (await AddThemeAsync(theme, themeFile, temporaryThemeDirectoryName, importConflictResolver))
            {
                ImportSucceeded?.Invoke(this, new ThemeImportEventArgs(theme.Name) {ThemeId = theme.Id});
            }
        }

        private async Task<bool> AddThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, IImportConflictResolver importConflictResolver)
        {
            // Conflicts are detected by Id, not by name; name clashes are handled later, in
            // CreateThemeAsync.
            var existingTheme = _themeProvider.GetAll().FirstOrDefault(t => t.Id == theme.Id);
            var hasExistingTheme = existingTheme != null;
            var isExistingTheme = false;
            if (hasExistingTheme)
            {
                // Declining leaves the existing theme untouched and skips the analytics call.
                if (!importConflictResolver.PromptForReplacingContent(
                    string.Format(Resources.IDS_Theme_Already_Exists, existingTheme.Name), _windowOwnerResolver))
                {
                    return false;
                }

                isExistingTheme = true;
            }

            await UpdateOrCreateThemeAsync(theme, themeFile, temporaryThemeDirectoryName, isExistingTheme);
            _importedAnalyticsEventTracker.ImportedTheme();
            return true;
        }

        private async Task UpdateOrCreateThemeAsync(ITheme theme, string themeFile, string temporaryThemeDirectoryName, bool isExistingTheme)
        {
            // The logo is copied first, so the theme saved or updated below already points at the
            // copied file rather than the temporary folder.
            await UpdateThemeLogoResourceAsync(theme, temporaryThemeDirectoryName);

            if (isExistingTheme)
            {
                // A replaced theme goes to UpdateTheme only; no theme file is written for it here.
                _themeProvider.UpdateTheme(theme);
            }
            else
            {
                await CreateThemeAsync(theme, themeFile);
            }
        }

        private async Task CreateThemeAsync(ITheme theme, string themeFile)
        {
            // The rename happens before serializing, so the written file and the provider hold the
            // same unique name.
            UpdateThemeNameIfNecessary(theme);
            // The stored file keeps the archive entry's file name, which the exporter sets to
            // "<Id>.tsctheme".
            var themeFilePath = Path.Combine(_themePathProvider.FilePath, Path.GetFileName(themeFile));
            await _file.WriteAllTextAsync(themeFilePath, _themeSerializer.SerializeTheme(theme));
            _themeProvider.AddTheme(theme);
        }

        private bool ValidateTheme(ITheme theme)
        {
            try
            {
                // Exact comparison with the current model version, so both older and newer themes
                // are rejected.
                if (theme.ThemeVersion != ThemeModelVersion.ModelVersion)
                {
                    ImportFailed?.Invoke(this, new ThemeImportEventArgs(theme.Name));
                    return false;
                }
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException while reading the version is handled the same way as a
                // mismatch.
                ImportFailed?.Invoke(this, new ThemeImportEventArgs(theme.Name));
                return false;
            }
            return true;
        }

        private async Task UpdateThemeLogoResourceAsync(ITheme theme, string temporaryThemeDirectoryName)
        {
            // As in export, only the first MediaSource resource is handled.
            var logoResource = theme.GetResources<MediaSource>().FirstOrDefault();
            if (logoResource != null)
            {
                // The stored SourcePath is relative to the package, so it is resolved inside the
                // extracted folder.
                var logoFilePath = GetPathInsideDirectory(temporaryThemeDirectoryName, logoResource.Value.SourcePath);
                // The theme is re-pointed at the file name returned by the logo importer.
                var logosFileName = await _logoImporter.CopyLogoToThemingDirectoryAsync(logoFilePath);
                theme.UpdateResource(new MediaSource(logosFileName), logoResource.Name);
            }
        }

        /// <summary>
        /// Resolves relativePath against directory and throws InvalidDataException if the result
        /// falls outside it. Example: directory C:\Tmp\abc with Logos/a.png gives
        /// C:\Tmp\abc\Logos\a.png, which passes. With ../a.png it gives C:\Tmp\a.png, which fails
        /// the prefix test.
        /// </summary>
        private static string GetPathInsideDirectory(string directory, string relativePath)
        {
            var baseDirectory = Path.GetFullPath(directory);
            // The trailing separator stops a sibling such as C:\Tmp\abcd from passing the
            // StartsWith test for C:\Tmp\abc.
            if (!Path.EndsInDirectorySeparator(baseDirectory))
            {
                baseDirectory += Path.DirectorySeparatorChar;
            }

            var fullPath = Path.GetFullPath(Path.Combine(baseDirectory, relativePath));
            if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("The logo path lies outside of the theme package.");
            }

            return fullPath;
        }

        private void UpdateThemeNameIfNecessary(ITheme theme)
        {
            // Deferred query: GetAll is read again by Contains and again by GetUniqueName.
            var existingThemeNames = _themeProvider.GetAll().Select(t => t.Name);
            if (existingThemeNames.Contains(theme.Name))
            {
                // Only a clashing name is changed; GetUniqueName receives the current names to
                // avoid.
                theme.Name = UniqueNameFromCollectionGenerator.GetUniqueName(theme.Name, existingThemeNames);
            }
        }
    }
}
