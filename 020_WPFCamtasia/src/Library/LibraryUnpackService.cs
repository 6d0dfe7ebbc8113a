/*
 * Imports `.libzip` library packages into the asset library. Each package is unpacked into a
 * per-call temporary directory, checked for existence, version and zip-slip entries, upgraded when
 * its version calls for it, then copied into the library folder. `UnzipLibraryAsync` serves a
 * single interactive import: it reports progress and returns the asset folders it created. On
 * failure it deletes those folders before rethrowing. `UnzipLibrariesOnStartupAsync` walks the
 * `.libzip` files left in the library root, installs each under its own folder, logs rather than
 * throws on failure, and deletes each processed package afterwards.
 */
using WPFCommonFiles.Library;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NeverTranslateNS;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using WPFCamtasia.Library.Exceptions;
using WPFCamtasia.Library.Library30Upgrading;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.Libzip;
using WPFCommonFiles.Storage;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Every unpack gets its own temporary directory from the storage manager, and the `finally`
    /// blocks always delete it, so no extracted or upgraded files outlive a call.
    /// </summary>
    public class LibraryUnpackService : ILibraryUnpackService
    {
        private readonly ILibrarySupportedVersionChecker _librarySupportedVersionChecker;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly WPFCommonFiles.Libzip.ILibraryUnzipper _libraryUnzipper;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly ILibrary30Upgrader _library30Upgrader;
        private readonly ILibraryFileCopier _libraryFileCopier;
        private readonly IErrorLogger _errorLogger;
        private readonly ILibraryStartupZipSlipFiles _libraryStartupZipSlipFiles;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        /// <summary>
        /// Delegate that receives an array of package paths; a false result means the package is
        /// rejected.
        /// </summary>
        private readonly ValidateZipSlipVulnarabilityFunction _validateZipSlipVulnarabilityFunction;

        /// <summary>
        /// Every dependency is required; a null argument throws `ArgumentNullException` naming that
        /// parameter.
        /// </summary>
        public LibraryUnpackService(
            ILibrarySupportedVersionChecker librarySupportedVersionChecker, 
            ILibraryPathProvider libraryPathProvider, 
            WPFCommonFiles.Libzip.ILibraryUnzipper libraryUnzipper, 
            IFile file, 
            IDirectory directory,
            ILibrary30Upgrader library30Upgrader,
            ILibraryFileCopier libraryFileCopier,
            IErrorLogger errorLogger,
            ILibraryStartupZipSlipFiles libraryStartupZipSlipFiles,
            ITempDirectoryStorageManager tempDirectoryStorageManager,
            ValidateZipSlipVulnarabilityFunction validateZipSlipVulnarabilityFunction)
        {
            _librarySupportedVersionChecker = librarySupportedVersionChecker ?? throw new ArgumentNullException(nameof(librarySupportedVersionChecker));
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            _libraryUnzipper = libraryUnzipper ?? throw new ArgumentNullException(nameof(libraryUnzipper));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _library30Upgrader = library30Upgrader ?? throw new ArgumentNullException(nameof(library30Upgrader));
            _libraryFileCopier = libraryFileCopier ?? throw new ArgumentNullException(nameof(libraryFileCopier));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _libraryStartupZipSlipFiles = libraryStartupZipSlipFiles ?? throw new ArgumentNullException(nameof(libraryStartupZipSlipFiles));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _validateZipSlipVulnarabilityFunction = validateZipSlipVulnarabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnarabilityFunction));
        }

        /// <summary>
        /// Returns the asset folders that appeared under the parent asset's folder during the copy.
        /// Unzipping and copying each get half of the progress range (0.5 + 0.5).
        /// </summary>
        public async Task<IEnumerable<string>> UnzipLibraryAsync(AssetViewModel parentAssetViewModel, string libraryPath, IProgress<double> progress)
        {
            IEnumerable<string> assetsToBeLoaded = new List<string>();
            string unzipLocation = _tempDirectoryStorageManager.CreateDirectory();
            try
            {
                ValidateLibzip(libraryPath);
                const double allocatedProgressForEachUnzipOperation = 0.5;
                await _libraryUnzipper.UnzipLibraryToLocationAsync(unzipLocation, libraryPath, progress, allocatedProgressForEachUnzipOperation);
                // The destination is the library root joined with the parent asset's
                // `FullItemPath`, so imported assets land inside that asset's folder.
                string assetDestinationFolder = Path.Combine(_libraryPathProvider.FilePath, parentAssetViewModel.FullItemPath);
                // Until the copy completes, the recorded folders are those created since this snapshot.
                List<string> alreadyExistingAssets = _directory.GetDirectories(assetDestinationFolder).ToList();
                // This LINQ query is deferred, so the directory is re-read whenever it is
                // enumerated. If the copy fails partway, cleanup therefore sees every folder
                // created since the snapshot, not an empty list.
                assetsToBeLoaded = new[] { assetDestinationFolder }.SelectMany(folder => _directory.GetDirectories(folder)).Except(alreadyExistingAssets);
                // On success the deferred query is replaced by the copier's own before/after
                // difference.
                assetsToBeLoaded = await BuildAssetsToBeLoaded(libraryPath, unzipLocation, assetDestinationFolder, progress, allocatedProgressForEachUnzipOperation);
                return assetsToBeLoaded;
            }
            catch (OperationCanceledException)
            {
                // If validation or unzipping fails before the query above is assigned, this is
                // still the empty list and nothing is deleted.
                CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                throw;
            }
            catch (AssetIOException)
            {
                CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                throw;
            }
            catch (SystemException exception)
            {
                CleanUpIncompleteAssetDirectories(assetsToBeLoaded);
                throw new LibraryImportException(NeverTranslateClass.NeverTranslate("Unable to unzip file at this time: ") + exception.Message, exception);
            }
            finally
            {
                _tempDirectoryStorageManager.DeleteDirectory(unzipLocation);
            }
        }

        /// <summary>
        /// The checks run in order: the file exists, then its version is at least
        /// `MinimumSupportedVersion`, then the zip-slip check. The first failure throws and skips
        /// the rest.
        /// </summary>
        private void ValidateLibzip(string libraryPath)
        {
            if (!_file.Exists(libraryPath))
            {
                throw new LibraryImportException(NeverTranslateClass.NeverTranslate("Library path doesn't exist."));
            }
            if (!_librarySupportedVersionChecker.IsSupportedVersion(libraryPath, LibraryDefines.MinimumSupportedVersion))
            {
                throw new LibraryUnsupportedVersionException(NeverTranslateClass.NeverTranslate("Unsupported library version"));
            }
            if (!_validateZipSlipVulnarabilityFunction(new []{libraryPath}))
            {
                throw new LibraryImportException(NeverTranslateClass.NeverTranslate("Library path doesn't exist."));
            }
        }

        /// <summary>
        /// When an upgrade is needed, the copy reads from the upgrade output instead of the raw
        /// extraction. The result is the set of destination subfolders present after the copy minus
        /// those present before it.
        /// </summary>
        private async Task<IEnumerable<string>> BuildAssetsToBeLoaded(
            string libraryPath,
            string unzipLocation, 
            string destinationFolder, 
            IProgress<double> progress = null,
            double allocatedProgressForEachUnzipOperation = 0)
        {
            if (_librarySupportedVersionChecker.ShouldUpgradeLibraryToNewerVersion(libraryPath, LibraryDefines.MinimumSupportedVersion, LibraryDefines.CurrentVersion))
            {
                unzipLocation = UpgradeLibrary30(unzipLocation);
            }
            IEnumerable<string> alreadyExistingAssets = _directory.GetDirectories(destinationFolder);
            // An empty culture code and false are passed, unlike the non-upgraded startup path,
            // which supplies the culture and true.
            await _libraryFileCopier.CopyAssetsToLibraryFolderAsync(unzipLocation, destinationFolder, progress, allocatedProgressForEachUnzipOperation, "", false);
            return _directory.GetDirectories(destinationFolder).Except(alreadyExistingAssets);
        }

        public async Task UnzipLibrariesOnStartupAsync(string currentCultureCode)
        {
            // Only files directly matching `*.libzip` in the library root are considered.
            IEnumerable<string> foundLibraryFiles = _directory.GetFiles(_libraryPathProvider.FilePath, "*.libzip");

            // Files listed by the startup zip-slip tracker are skipped entirely. They are neither
            // installed nor deleted here.
            foreach (string libzip in foundLibraryFiles.Except(_libraryStartupZipSlipFiles.FoundFiles))
            {
                string unzipLocation = _tempDirectoryStorageManager.CreateDirectory();
                try
                {
                    ValidateLibzip(libzip);
                    await _libraryUnzipper.UnzipLibraryToLocationAsync(unzipLocation, libzip, new SilentProgress(), 1);
                    // For example, `Intro.libzip` installs into `<library
                    // root>/<CamtasiaLibrariesCategory>/Intro`.
                    string destinationFolder = Path.Combine(_libraryPathProvider.FilePath,
                        LibraryDefines.CamtasiaLibrariesCategory, 
                        Path.GetFileNameWithoutExtension(libzip));
                    // Any earlier install with the same name is removed recursively first, so the
                    // package's contents replace it rather than merge with it.
                    if (_directory.Exists(destinationFolder))
                    {
                        _directory.Delete(destinationFolder, true);
                    }
                    string destination = _directory.CreateDirectory(destinationFolder).FullName;
                    // Upgraded packages are copied with an empty culture code and false.
                    // Current-version packages receive the caller's culture code and true.
                    if (_librarySupportedVersionChecker.ShouldUpgradeLibraryToNewerVersion(libzip, LibraryDefines.MinimumSupportedVersion, LibraryDefines.CurrentVersion))
                    {
                        var upgradeLocation = UpgradeLibrary30(unzipLocation);
                        await _libraryFileCopier.CopyAssetsToLibraryFolderAsync(upgradeLocation, destination, null, 0, "", false);
                    }
                    else
                    {
                        await _libraryFileCopier.CopyAssetsToLibraryFolderAsync(unzipLocation, destination, null, 0, currentCultureCode, true);
                    }
                }
                catch (Exception exception)
                {
                    _errorLogger.LogException(exception);
                }
                finally
                {
                    // The package is deleted whether or not installation succeeded, so a failed
                    // package is not processed again on a later startup.
                    _file.Delete(libzip);
                    _tempDirectoryStorageManager.DeleteDirectory(unzipLocation);
                }
            }
        }

        /// <summary>
        /// The upgraded copy is written to an `UpgradedAssets` subfolder of the temporary
        /// extraction directory, so deleting that directory also removes it.
        /// </summary>
        private string UpgradeLibrary30(string unzipLocation)
        {
            string upgradeLocation = Path.Combine(unzipLocation, "UpgradedAssets");
            _library30Upgrader.UpgradeLibrary30ToLatest(unzipLocation, upgradeLocation, new SilentProgress());
            return upgradeLocation;
        }

        /// <summary>
        /// Enumerating the argument may re-query the file system (see the deferred query in
        /// `UnzipLibraryAsync`). Each listed folder is deleted recursively.
        /// </summary>
        private void CleanUpIncompleteAssetDirectories(IEnumerable<string> incompleteAssetDirectories)
        {
            foreach (var incompleteAssetDirectory in incompleteAssetDirectories)
            {
                _directory.Delete(incompleteAssetDirectory, true);
            }
        }
    }
}
