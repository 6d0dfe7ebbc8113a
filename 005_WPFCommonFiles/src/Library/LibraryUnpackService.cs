/*
 * Unpacks library packages (.libzip) into the library folder, either on demand from an import or
 * at startup for packages left in the library root. Each package first passes the existence,
 * version and zip-slip checks, is unzipped into a temporary folder and is then copied into its
 * destination, with the temporary folder deleted in every case. The import path reports the new
 * asset folders by comparing the destination's subfolders before and after the copy, and deletes
 * those it has found when the import fails or is cancelled. The startup path logs failures,
 * deletes each package file whether or not it unpacked, and moves on to the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SystemInterface.IO;
using WPFCommonFiles.Library.Exceptions;
using WPFCommonFiles.Libzip;
using WPFCommonFiles.Storage;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Library
{
    public class LibraryUnpackService : ILibraryUnpackService
    {
        private readonly ILibrarySupportedVersionChecker _librarySupportedVersionChecker;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryUnzipper _libraryUnzipper;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly ILibraryFileCopier _libraryFileCopier;
        private readonly IErrorLogger _errorLogger;
        private readonly ILibraryStartupZipSlipFiles _libraryStartupZipSlipFiles;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        /// <summary>
        /// Delegate run on each package path; a false result stops unpacking that package.
        /// </summary>
        private readonly ValidateZipSlipVulnarabilityFunction _validateZipSlipVulnerabilityFunction;

        public LibraryUnpackService(
            ILibrarySupportedVersionChecker librarySupportedVersionChecker,
            ILibraryPathProvider libraryPathProvider,
            ILibraryUnzipper libraryUnzipper,
            IFile file,
            IDirectory directory,
            ILibraryFileCopier libraryFileCopier,
            IErrorLogger errorLogger,
            ILibraryStartupZipSlipFiles libraryStartupZipSlipFiles,
            ITempDirectoryStorageManager tempDirectoryStorageManager,
            ValidateZipSlipVulnarabilityFunction validateZipSlipVulnerabilityFunction)
        {
            // Every dependency is required; a null one throws ArgumentNullException.
            this._librarySupportedVersionChecker = librarySupportedVersionChecker ?? throw new ArgumentNullException(nameof(librarySupportedVersionChecker));
            this._libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            this._libraryUnzipper = libraryUnzipper ?? throw new ArgumentNullException(nameof(libraryUnzipper));
            this._file = file ?? throw new ArgumentNullException(nameof(file));
            this._directory = directory ?? throw new ArgumentNullException(nameof(directory));
            this._libraryFileCopier = libraryFileCopier ?? throw new ArgumentNullException(nameof(libraryFileCopier));
            this._errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            this._libraryStartupZipSlipFiles = libraryStartupZipSlipFiles ?? throw new ArgumentNullException(nameof(libraryStartupZipSlipFiles));
            this._tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            this._validateZipSlipVulnerabilityFunction = validateZipSlipVulnerabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnerabilityFunction));
        }

        public async Task<IEnumerable<string>> UnzipLibraryAsync(string parentAssetFullItemPath, string libraryPath, IProgress<double> progress)
        {
            // Starts empty so that a failure before the unzip leaves the catch blocks nothing to
            // delete.
            IEnumerable<string> assetsToBeLoaded = new List<string>();

            // Create a temp directory to unzip the zip file so that it can be cleaned up if the import gets cancelled halfway through the unzipping.
            string unzipLocation = this._tempDirectoryStorageManager.CreateDirectory();
            try
            {
                // Validate libzip 
                this.ValidateLibzip(libraryPath);

                // Assign half of the progress to the first phase where we are unzipping the library and half for copying the assets
                double allocatedProgressForEachUnzipOperation = 0.5;

                await this._libraryUnzipper.UnzipLibraryToLocationAsync(unzipLocation, libraryPath, progress, allocatedProgressForEachUnzipOperation);

                // The import goes under the library root at the parent asset's path, for example
                // root\Category\Folder.
                string destinationFolder = Path.Combine(_libraryPathProvider.FilePath, parentAssetFullItemPath);

                // Until the copy completes, the list is worked out when read, so the catch blocks
                // see the folders the copy has created so far.
                List<string> existingAssets = this._directory.GetDirectories(destinationFolder).ToList();
                // Except drops folders that existed before, so the catch blocks never delete
                // assets that were already in the library.
                assetsToBeLoaded = Enumerable.Repeat(destinationFolder, 1).SelectMany(folder => this._directory.GetDirectories(folder)).Except(existingAssets);

                // Build and unzip all assets to be loaded into the library import dialog, and update progress
                assetsToBeLoaded =
                    await
                        this.BuildAssetsToBeLoadedAsync(libraryPath, unzipLocation, destinationFolder, progress,
                            allocatedProgressForEachUnzipOperation);

                return assetsToBeLoaded;
            }
            catch (OperationCanceledException)
            {
                this.CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                throw;
            }
            catch (AssetIOException)
            {
                // Clean up any incomplete asset subdirectories
                this.CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                throw;
            }
            catch (SystemException e)
            {
                // Clean up any incomplete asset subdirectories
                this.CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                // Other system errors are wrapped with the original as the inner exception.
                throw new LibraryImportException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unable to unzip file at this time: ") + e.Message, e);
            }
            finally
            {
                // The temporary folder is deleted on success, failure and cancellation alike.
                this._tempDirectoryStorageManager.DeleteDirectory(unzipLocation);
            }
        }

        /// <summary>
        /// Unpacks straight into outputLocation without any copy step; every exception is logged
        /// and reported as false, and the Progress object has no handler, so its reports are not
        /// observed.
        /// </summary>
        public async Task<bool> UnzipLibzipToDestinationAsync(string libzipPath, string outputLocation)
        {
            try
            {
                this.ValidateLibzip(libzipPath);

                var progress = new Progress<double>();

                await this._libraryUnzipper.UnzipLibraryToLocationAsync(outputLocation, libzipPath, progress, 0.5);
            }
            catch (Exception e)
            {
                this._errorLogger.LogException(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in order: the file exists, its version meets
        /// LibraryDefines.MinimumSupportedVersion, then the zip-slip check; the first failure
        /// throws.
        /// </summary>
        private void ValidateLibzip(string libraryPath)
        {
            if (!this._file.Exists(libraryPath))
            {
                throw new LibraryImportException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Library path doesn't exist."));
            }

            if (!this._librarySupportedVersionChecker.IsSupportedVersion(libraryPath, LibraryDefines.MinimumSupportedVersion))
            {
                throw new LibraryUnsupportedVersionException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unsupported library version"));
            }

            if (!this._validateZipSlipVulnerabilityFunction(libraryPath))
            {
                throw new LibraryImportException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Library path doesn't exist."));
            }
        }

        /// <summary>
        /// The snapshot must be taken before the copy; the difference after the copy is the set of
        /// new asset folders, each asset having its own subfolder.
        /// </summary>
        private async Task<IEnumerable<string>> BuildAssetsToBeLoadedAsync(string libraryPath, string unzipLocation, string destinationFolder, IProgress<double> progress = null, double allocatedProgressForEachUnzipOperation = 0)
        {
            // Gather any assets that already exist in the library on the computer
            IEnumerable<string> alreadyExistingAssets = this._directory.GetDirectories(destinationFolder);

            // Copy assets into each specific category, & create category folders if needed, and update progress
            await
                this._libraryFileCopier.CopyAssetsToLibraryFolderAsync(unzipLocation, destinationFolder, progress, allocatedProgressForEachUnzipOperation, "", false);

            // Compare the directories before and after, and then use the distinct folders as the newly added assets.
            return this._directory.GetDirectories(destinationFolder).Except(alreadyExistingAssets);
        }

        /// <summary>
        /// Only .libzip files in the library root are unpacked, skipping those the startup zip-slip
        /// scan already found; Intro.libzip ends up in root\&lt;libraries category&gt;\Intro.
        /// </summary>
        public async Task UnzipLibrariesOnStartupAsync(string currentCultureCode)
        {
            IEnumerable<string> libzips = this._directory.GetFiles(this._libraryPathProvider.FilePath, "*.libzip");

            foreach (string libzip in libzips.Except(this._libraryStartupZipSlipFiles.FoundFiles))
            {
                // Each package gets its own temporary folder, so one failure does not affect the
                // next.
                string unzipLocation = this._tempDirectoryStorageManager.CreateDirectory();
                string libraryName;

                try
                {
                    this.ValidateLibzip(libzip);

                    await this._libraryUnzipper.UnzipLibraryToLocationAsync(unzipLocation, libzip, new SharedManagedTypes.Zip.SilentProgress(), 1);

                    libraryName = Path.GetFileNameWithoutExtension(libzip);
                    string destinationFolder = Path.Combine(this._libraryPathProvider.FilePath, LibraryDefines.CamtasiaLibrariesCategory, libraryName);

                    // An existing folder of the same name is deleted first, so a package replaces
                    // its earlier contents rather than merging into them.
                    if (this._directory.Exists(destinationFolder))
                    {
                        this._directory.Delete(destinationFolder, true);
                    }

                    IDirectoryInfo directoryInfo = this._directory.CreateDirectory(destinationFolder);

                    // No progress is reported; the culture code is passed through to the copier.
                    await this._libraryFileCopier.CopyAssetsToLibraryFolderAsync(unzipLocation, directoryInfo.FullName, null, 0, currentCultureCode, true);
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop goes on, so one bad package does not stop the
                    // rest.
                    this._errorLogger.LogException(e);
                }
                finally
                {
                    // The package is deleted even when unpacking failed, so it is not tried again
                    // at the next startup.
                    this._file.Delete(libzip);

                    this._tempDirectoryStorageManager.DeleteDirectory(unzipLocation);
                }
            }
        }

        /// <summary>
        /// Each folder is deleted recursively; enumerating a deferred query here reads the
        /// destination's current subfolders at that moment.
        /// </summary>
        private void CleanUpIncompleteAssetDirectories(IEnumerable<string> incompleteAssetDirectories)
        {
            foreach (string assetDirectory in incompleteAssetDirectories)
            {
                this._directory.Delete(assetDirectory, recursive: true);
            }
        }
    }
}
