/*
 * Imports a zipped project or template archive into a destination folder. Each public method
 * follows the same path: it creates a scratch directory, checks and extracts the archive into it,
 * picks a destination directory, copies the files across and then deletes the scratch directory.
 * Copying takes the top-level files plus the "sessions" subtree, and device frames found in a
 * "DeviceFrames" subfolder go to a separate importer. Project imports get a uniquely named
 * destination folder. Template imports go into a folder named after the template Id, and if that
 * folder exists the user is asked whether to replace it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Templates;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.DeviceFrames;
using WPFSharedFiles;

namespace WPFCamtasia.Project
{
    [ConfigurationPlugin]
    public class ProjectUnzipper : IProjectUnzipper
    {
        private readonly ValidateZipSlipVulnerabilityFunction _validateZipSlipVulnerabilityFunction;
        private readonly IZipFile _zipFileWrapper;
        private readonly IDirectory _directoryWrapper;
        private readonly IFile _fileWrapper;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly ITemplatePopulator _templatePopulator;
        private readonly IDeviceFrameImporter _deviceFrameImporter;
        private readonly IWindowOwnerResolver _windowOwnerResolver;
        private readonly IZipFileExtractorWithProgress _zipFileExtractorWithProgress;
        private readonly ITemplateModifier _templateModifier;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;

        public ProjectUnzipper(ValidateZipSlipVulnerabilityFunction validateZipSlipVulnerabilityFunction,
            IZipFile zipFileWrapper,
            IDirectory directoryWrapper,
            IFile fileWrapper,
            IUniqueNameCreator uniqueNameCreator,
            ITemplatePopulator templatePopulator,
            IDeviceFrameImporter deviceFrameImporter,
            IWindowOwnerResolverProvider windowOwnerResolverProvider,
            IZipFileExtractorWithProgress zipFileExtractorWithProgress,
            ITemplateModifier templateModifier,
            ITempDirectoryStorageManager tempDirectoryStorageManager)
        {
            _validateZipSlipVulnerabilityFunction = validateZipSlipVulnerabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnerabilityFunction));
            _zipFileWrapper = zipFileWrapper ?? throw new ArgumentNullException(nameof(zipFileWrapper));
            _directoryWrapper = directoryWrapper ?? throw new ArgumentNullException(nameof(directoryWrapper));
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
            _deviceFrameImporter = deviceFrameImporter ?? throw new ArgumentNullException(nameof(deviceFrameImporter));
            _zipFileExtractorWithProgress = zipFileExtractorWithProgress ?? throw new ArgumentNullException(nameof(zipFileExtractorWithProgress));
            _templateModifier = templateModifier ?? throw new ArgumentNullException(nameof(templateModifier));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            // The provider is only needed here, so it is checked by hand rather than stored. The
            // main-window resolver is taken once and reused as the owner for the replace prompt.
            if (windowOwnerResolverProvider is null)
                throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
            _windowOwnerResolver = windowOwnerResolverProvider.GetMainWindowResolver();
        }

        public async Task<string> UnpackProjectAsync(string sourceFilePath, string destinationFolder, IProgress<double> progress)
        {
            // The archive is unpacked to scratch space first, so the destination is only touched
            // after validation and extraction succeed.
            string tempDestinationFolder = _tempDirectoryStorageManager.CreateDirectory();
            await UnzipArchiveAsync(sourceFilePath, tempDestinationFolder, "*.tscproj", progress);

            // The search is recursive because the project file may sit in a subfolder of the
            // archive. A file matches when its lowercased extension is a substring of "*.tscproj",
            // such as ".tscproj".
            string projectName = _directoryWrapper.GetFiles(tempDestinationFolder, NeverTranslateClass.NeverTranslate("*.*"), SearchOption.AllDirectories)
                .FirstOrDefault(file => !string.IsNullOrEmpty(Path.GetExtension(file)) && "*.tscproj".Contains(Path.GetExtension(file).ToLower()));


            // Only the folder holding the project file is copied, so archive content above it is
            // left behind.
            string projectFolder = Path.GetDirectoryName(projectName);
            string destinationDirectory = SetupProjectDestinationDirectory(destinationFolder, Path.GetFileNameWithoutExtension(projectName));
            await CopyFilesAsync(projectFolder, destinationDirectory);
            _tempDirectoryStorageManager.DeleteDirectory(tempDestinationFolder);

            // The returned path is the project file inside the new destination folder, e.g.
            // "D:\Out\Demo (2)\Demo.tscproj" if the unique-name step picked "Demo (2)".
            return Path.Combine(destinationDirectory, Path.GetFileName(projectName));
        }

        public async Task<string> UnpackTemplateAsync(string sourceFilePath, string destinationFolder, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            // Starts empty so the catch block can tell whether a destination folder had been
            // picked before the failure.
            string templateSubDirectory = string.Empty;
            string tempDestinationFolder = _tempDirectoryStorageManager.CreateDirectory();

            try
            {
                await UnzipArchiveAsync(sourceFilePath, tempDestinationFolder, ".tsctemplate", progress);

                TemplateSerializationData templateInfo = _templateModifier.GetTemplateInfo(tempDestinationFolder);
                // The template takes the archive's file name, whatever name is stored inside the
                // archive.
                templateInfo.Name = Path.GetFileNameWithoutExtension(sourceFilePath);

                templateSubDirectory = SetupTemplateDestinationDirectory(destinationFolder, importConflictResolver, templateInfo);
                // An empty result means the user declined to replace an existing template. The
                // method then returns an empty string, and the finally block still removes the
                // scratch folder.
                if (string.IsNullOrEmpty(templateSubDirectory))
                    return string.Empty;

                await CopyFilesAsync(tempDestinationFolder, templateSubDirectory);
                _templateModifier.MakeTemplateNameUnique(templateSubDirectory, templateInfo.Name);

                string projectPath = GetProjectPath(templateSubDirectory, ".tsctemplate");
                _templateModifier.UpdateLastUsedDate(projectPath);

                return projectPath;
            }
            catch
            {
                // Deletes a partly filled destination so a failed import leaves no half-copied
                // template. When the user chose to replace a template, the old one has already
                // been deleted by this point.
                if (!string.IsNullOrEmpty(templateSubDirectory) && _directoryWrapper.Exists(templateSubDirectory))
                {
                    _directoryWrapper.Delete(templateSubDirectory, true);
                }
                throw;
            }
            finally
            {
                // Clean up temp directory after processing (success or failure)
                _tempDirectoryStorageManager.DeleteDirectory(tempDestinationFolder);
            }
        }

        /// <summary>
        /// The order is: zip-slip check on the archive path, then a check that an entry has the
        /// expected extension, then extraction. An InvalidZippedProjectException from the entry
        /// check passes through unchanged. Only extraction failures are wrapped as
        /// UnzipProjectException.
        /// </summary>
        private async Task UnzipArchiveAsync(string sourceFilePath, string tempDestinationFolder, string expectedProjectExtension, IProgress<double> progress)
        {
            if (!_validateZipSlipVulnerabilityFunction(sourceFilePath))
                throw new UnzipProjectException();

            ValidateZipContainsProject(sourceFilePath, expectedProjectExtension);

            try
            {
                await _zipFileExtractorWithProgress.ExtractToDirectoryAsync(sourceFilePath, tempDestinationFolder, progress, 1d);
            }
            catch
            {
                throw new UnzipProjectException();
            }
        }

        /// <summary>
        /// Looks only at the file list of the folder itself, with the same substring test on the
        /// lowercased extension. If nothing matches, FirstOrDefault returns null.
        /// </summary>
        private string GetProjectPath(string folder, string extension)
        {
            return _directoryWrapper.GetFiles(folder).FirstOrDefault(file => !string.IsNullOrEmpty(Path.GetExtension(file)) && extension.Contains(Path.GetExtension(file).ToLower()));
        }

        /// <summary>
        /// Files in the top-level list are copied under their own names. After that, the
        /// DeviceFrames subfolder goes to the device frame importer and the sessions subtree is
        /// copied with its structure kept.
        /// </summary>
        private async Task CopyFilesAsync(string sourceFolder, string destinationFolder)
        {
            string[] filesToImport = _directoryWrapper.GetFiles(sourceFolder);
            foreach (string file in filesToImport)
            {
                await _fileWrapper.CopyAsync(file, Path.Combine(destinationFolder, Path.GetFileName(file)));
            }

            LoadDeviceFrames(sourceFolder);
            await CopySessionsAsync(sourceFolder, destinationFolder);
        }

        private async Task CopySessionsAsync(string sourceFolder, string destinationFolder)
        {
            string sessionsSource = Path.Combine(sourceFolder, NeverTranslateClass.NeverTranslate("sessions"));
            if (!_directoryWrapper.Exists(sessionsSource))
                return;

            // Example: with sessionsSource "C:\t\p\sessions", the file "C:\t\p\sessions\a\b.x"
            // becomes "\a\b.x". Trimming makes that "a\b.x", so the copy goes to
            // "<destination>\sessions\a\b.x".
            foreach (string filePath in _directoryWrapper.GetFiles(sessionsSource, NeverTranslateClass.NeverTranslate("*.*"), SearchOption.AllDirectories))
            {
                string relativePath = filePath;
                if (filePath.StartsWith(sessionsSource, StringComparison.OrdinalIgnoreCase))
                {
                    relativePath = filePath.Substring(sessionsSource.Length);
                }

                relativePath = relativePath.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string destinationPath = Path.Combine(destinationFolder, NeverTranslateClass.NeverTranslate("sessions"), relativePath);

                // Creates each nested subfolder before the copy, because the destination tree
                // doesn't exist yet.
                _directoryWrapper.CreateDirectory(Path.GetDirectoryName(destinationPath));
                await _fileWrapper.CopyAsync(filePath, destinationPath);
            }
        }

        private void LoadDeviceFrames(string sourceFolder)
        {
            string deviceFramesFolder = Path.Combine(sourceFolder, "DeviceFrames");
            if (!_directoryWrapper.Exists(deviceFramesFolder))
                return;

            string[] deviceFrames = _directoryWrapper.GetFiles(deviceFramesFolder);
            // The importer is called only when the folder has at least one file.
            if (deviceFrames.Any())
                _deviceFrameImporter.CopyDeviceFrameFiles(deviceFrames);
        }

        private string SetupProjectDestinationDirectory(string destinationFolder, string projectName)
        {
            string projectFile = Path.Combine(destinationFolder, projectName);
            projectFile = projectFile + ".tscproj";
            // The candidate path carries the .tscproj extension. The unique-name creator turns it
            // into a directory path that doesn't collide with existing ones.
            string projectSubDirectory = _uniqueNameCreator.GetUniqueDirectory(projectFile, ".tscproj");
            return _directoryWrapper.CreateDirectory(projectSubDirectory).FullName;
        }

        private string SetupTemplateDestinationDirectory(string destinationFolder, IImportConflictResolver importConflictResolver, TemplateSerializationData templateInfo)
        {
            // Makes sure the parent templates folder exists before the Id-named subfolder is
            // checked.
            _directoryWrapper.CreateDirectory(destinationFolder);

            // Templates are keyed by Id, so a re-import of the same template lands on the same
            // folder and triggers the replace prompt.
            string templateSubDirectory = Path.Combine(destinationFolder, templateInfo.Id.ToString());
            if (_directoryWrapper.Exists(templateSubDirectory))
            {
                if (importConflictResolver.PromptForReplacingContent(string.Format(Resources.IDS_Template_Already_Exists, templateInfo.Name), _windowOwnerResolver))
                {
                    OverwriteTemplate(templateSubDirectory);
                }
                else
                {
                    return string.Empty;
                }
            }

            _directoryWrapper.CreateDirectory(templateSubDirectory);
            return templateSubDirectory;
        }

        private void OverwriteTemplate(string templateSubDirectory)
        {
            // Before deleting, the code checks that every file in the folder can be opened
            // exclusively. If any file is locked, UnableToReplaceTemplateException is thrown and
            // nothing is deleted. The template populator runs right after a successful delete.
            if (CanDeleteDirectory(templateSubDirectory))
            {
                _directoryWrapper.Delete(templateSubDirectory, true);
                _templatePopulator.Populate();                
            }
            else
            {
                throw new UnableToReplaceTemplateException();
            }
        }

        private void ValidateZipContainsProject(string sourceFilePath, string expectedExtension)
        {
            using (var archive = _zipFileWrapper.Open(sourceFilePath, ZipArchiveMode.Read))
            {
                // Reads only the entry names. This test doesn't lowercase the extension, unlike
                // the lookups made after extraction.
                if (!archive.Entries.Any(entry => !string.IsNullOrEmpty(Path.GetExtension(entry.FullName)) && expectedExtension.Contains(Path.GetExtension(entry.FullName))))
                    throw new InvalidZippedProjectException(NeverTranslateClass.NeverTranslate("Zip file does not contain a project"));
            }
        }

        private bool CanDeleteDirectory(string folder)
        {
            string[] files = _directoryWrapper.GetFiles(folder);
            // Stops at the first locked file.
            foreach (string file in files)
            {
                if (IsFileLocked(file))
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsFileLocked(string file)
        {
            try
            {
                // Asks for exclusive read/write access and releases it at once. Any exception, of
                // whatever cause, counts as locked.
                _fileWrapper.Open(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
            }
            catch
            {
                return true;
            }

            return false;
        }
    }
}
