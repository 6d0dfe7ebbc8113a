/*
 * Packs one or more themes into a single archive. Each theme is serialized to an <id>.tsctheme
 * file in a fresh temporary folder, and its first MediaSource resource is copied into a subfolder
 * beside that file with its path rewritten to a relative one. The folder is then zipped without
 * compression into a temporary .camtheme file, which is copied to the requested destination. Both
 * temporary locations get GUID names and are deleted in a finally block whether the export
 * succeeds or throws. The theme objects passed in have their logo resource updated to the relative
 * path before they are serialized.
 */
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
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

        public ThemeExporter(IDirectory directory, IThemeSerializer themeSerializer, IFile file, IZipFile zipFile)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        /// <summary>
        /// Progress is reported once, as 100, after the whole export has finished; an export that
        /// throws reports nothing.
        /// </summary>
        public async Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName, IProgress<double> progress)
        {
            await ExportAsync(themes, themeExportFileName);
            progress.Report(100);
        }

        public async Task ExportAsync(IEnumerable<ITheme> themes, string themeExportFileName)
        {
            string temporaryDirectoryName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Placed beside the temporary folder rather than inside it, so the archive is not
            // written into the folder it is built from.
            string temporaryZipFileFullPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + ".camtheme";

            try
            {
                await ExportThemes(themes, themeExportFileName, temporaryDirectoryName, temporaryZipFileFullPath);
            }
            finally
            {
                CleanUp(temporaryDirectoryName, temporaryZipFileFullPath);
            }
        }

        private async Task ExportThemes(IEnumerable<ITheme> themes, string themeZipName, string temporaryDirectoryName, string temporaryZipFileFullPath)
        {
            var tempThemeDirectory = _directory.CreateDirectory(temporaryDirectoryName);
            foreach (var theme in themes)
            {
                await WriteThemeFileToTempDirectory(theme, tempThemeDirectory);
            }
            
            // The false argument leaves the base folder's name out of the archive, so theme files
            // and logo folders sit at the archive root.
            await _zipFile.CreateFromDirectoryAsync(tempThemeDirectory.FullName, temporaryZipFileFullPath, CompressionLevel.NoCompression, false, new CrossPlatformZipEncoder());
            // An existing file at the destination is overwritten.
            await _file.CopyAsync(temporaryZipFileFullPath, themeZipName, true);
        }

        private async Task WriteThemeFileToTempDirectory(ITheme theme, IDirectoryInfo tempThemeDirectory)
        {
            // Only the first MediaSource resource is exported; any others keep their original
            // paths in the serialized theme.
            var logoResource = theme.GetResources<MediaSource>().FirstOrDefault();
            if (logoResource != null)
            {
                // Example: a SourcePath of C:\Data\Logos\a.png gives folder name Logos. The file
                // is copied to <temp>\Logos\a.png and the relative path Logos\a.png becomes
                // Logos/a.png after the backslash-to-slash replacement. Logos from different
                // themes in same-named folders share one subfolder, and the overwrite flag lets a
                // later file replace an earlier one with the same name.
                var resourceFolderName = new DirectoryInfo(Path.GetDirectoryName(logoResource.Value.SourcePath)).Name;
                var resourceFolder = _directory.CreateDirectory(Path.Combine(tempThemeDirectory.FullName, resourceFolderName));
                var logoRelativeFilePath = Path.Combine(resourceFolderName, Path.GetFileName(logoResource.Value.SourcePath)); 
                logoRelativeFilePath = logoRelativeFilePath.Replace(NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"\"), NeverTranslateNS.NeverTranslateClass.NeverTranslate("/"));
                await _file.CopyAsync(logoResource.Value.SourcePath, Path.Combine(resourceFolder.FullName, Path.GetFileName(logoResource.Value.SourcePath)), true);
                // The theme passed in gets the relative path before it is serialized, so the
                // written file refers to the logo inside the archive.
                theme.UpdateResource(new MediaSource(logoRelativeFilePath), logoResource.Name);

            }

            var serializedTheme = _themeSerializer.SerializeTheme(theme);
            // Named after the theme Id, so two themes with the same Id in one export write to the
            // same file.
            var themeFileName =NeverTranslateNS.NeverTranslateClass.NeverTranslate( theme.Id.ToString() + ".tsctheme");
            await _file.WriteAllTextAsync(Path.Combine(tempThemeDirectory.FullName, themeFileName), serializedTheme);
        }

        private void CleanUp(string temporaryDirectory, string temporaryZipFileFullPath)
        {
            // Each location is checked first because the export may have failed before that
            // location was created.
            if(_directory.Exists(temporaryDirectory))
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
