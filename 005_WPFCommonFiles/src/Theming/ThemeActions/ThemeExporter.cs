/*
 * Packs a set of themes into one archive file. Each theme is serialized to "<Id>.tsctheme" in a
 * fresh temporary folder, and its first media resource is copied beside it into a subfolder and
 * re-pointed to a relative path. The folder is then zipped without compression to a temporary
 * ".camtheme" file, which is copied over the requested destination. Both temporary paths are
 * removed afterwards, whether the export succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using Theming.Model;
using Theming.Model.JsonConversion;

namespace Theming.ThemeActions
{
    public class ThemeExporter : IThemeExporter
    {
        private readonly IDirectory _directory;
        private readonly IThemeSerializer _themeSerializer;
        private readonly IFile _file;
        private readonly IZipFile _zipFile;

        public ThemeExporter(IDirectory directory,
            IThemeSerializer themeSerializer,
            IFile file,
            IZipFile zipFile)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        /// <summary>
        /// Reports 100 only after the whole export has finished; no intermediate progress is
        /// reported, and nothing is reported if the export throws.
        /// </summary>
        public async Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName, IProgress<double> progress)
        {
            await ExportAsync(themes, themeExportFileName);
            progress.Report(100);
        }

        public async Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName)
        {
            // Both temporary paths get fresh GUID names under the system temp folder, so separate
            // exports never share working files.
            var temporaryDirectoryName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var temporaryZipFileFullPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + ".camtheme";
            try
            {
                await ExportThemesAsync(themes, themeExportFileName, temporaryDirectoryName, temporaryZipFileFullPath);
            }
            finally
            {
                // Runs even when an export step throws, so partial temporary output is removed
                // while the exception still reaches the caller.
                CleanUp(temporaryDirectoryName, temporaryZipFileFullPath);
            }
        }

        private async Task ExportThemesAsync(IEnumerable<ITheme> themes, string themeZipName,
            string temporaryDirectoryName, string temporaryZipFileFullPath)
        {
            // Themes are written one at a time, in enumeration order, before the folder is zipped.
            var tempThemeDirectory = _directory.CreateDirectory(temporaryDirectoryName);
            foreach (var theme in themes)
            {
                await WriteThemeFileToTempDirectoryAsync(theme, tempThemeDirectory);
            }

            await _zipFile.CreateFromDirectoryAsync(
                tempThemeDirectory.FullName,
                temporaryZipFileFullPath,
                CompressionLevel.NoCompression,
                false,
                new CrossPlatformZipEncoder());

            // Overwrites any existing file at the destination. The archive is built in temp first,
            // so the destination is written only once the archive is complete.
            await _file.CopyAsync(temporaryZipFileFullPath, themeZipName, true);
        }

        private async Task WriteThemeFileToTempDirectoryAsync(ITheme theme, IDirectoryInfo tempThemeDirectory)
        {
            // Only the first MediaSource resource is packaged; any further resources are left as
            // they are.
            var logoResource = theme.GetResources<MediaSource>().FirstOrDefault();
            if (logoResource != null)
            {
                // Example: SourcePath C:\Data\Logos\a.png gives folder name Logos, a copy at
                // <temp>\Logos\a.png and the relative path Logos\a.png, which the next step turns
                // into Logos/a.png.
                var logoResourceDirectoryName = new System.IO.DirectoryInfo(Path.GetDirectoryName(logoResource.Value.SourcePath)).Name;
                var newTempLogosDirectory = _directory.CreateDirectory(Path.Combine(tempThemeDirectory.FullName, logoResourceDirectoryName));
                var logoRelativeFilePath = Path.Combine(logoResourceDirectoryName, Path.GetFileName(logoResource.Value.SourcePath));
                logoRelativeFilePath = logoRelativeFilePath.Replace(NeverTranslateClass.NeverTranslate("\\"), NeverTranslateClass.NeverTranslate("/"));
                await _file.CopyAsync(logoResource.Value.SourcePath, Path.Combine(newTempLogosDirectory.FullName, Path.GetFileName(logoResource.Value.SourcePath)), true);
                // Changes the passed-in theme itself, so after export its logo resource holds the
                // relative path, which is what gets serialized below.
                theme.UpdateResource(new MediaSource(logoRelativeFilePath), logoResource.Name);
            }

            var themeString = _themeSerializer.SerializeTheme(theme);
            // Files are named by theme Id, so two themes with the same name still get separate
            // entries.
            var filename = NeverTranslateClass.NeverTranslate($"{theme.Id}.tsctheme");
            await _file.WriteAllTextAsync(Path.Combine(tempThemeDirectory.FullName, filename), themeString);
        }

        private void CleanUp(string temporaryDirectory, string temporaryZipFileFullPath)
        {
            if (_directory.Exists(temporaryDirectory))
            {
                _directory.Delete(temporaryDirectory, true);
            }

            if (_file.Exists(temporaryZipFileFullPath))
            {
                _file.Delete(temporaryZipFileFullPath);
            }
        }
    }
}
