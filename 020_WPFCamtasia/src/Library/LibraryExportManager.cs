/*
 * Packages library assets into a .libzip archive. Each export creates a temporary folder under the
 * library path, writes Packages.json with the library version, copies each asset's folder into it
 * under a name unique within that folder, then zips the folder to the target file and deletes it.
 * ExportAssets asks a filename getter for the target, runs the zip step through a progress worker
 * and shows an error dialog on failure. ExportLibraryAsync takes a destination folder and a
 * progress reporter, and has no catch block of its own.
 */
using SharedManagedTypes.Zip;
using SystemWrapper.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library
{
    public class LibraryExportManager : ILibraryExportManager
    {
        private readonly ILibraryExportFilenameGetter _libraryExportFilenameGetter;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryStorage _libraryStorage;
        private readonly ILibraryPackageFileContentWriter _libraryPackageFileContentWriter;
        private readonly IFileZipper _fileZipper;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Parent folder for export temp folders, inside the library's own folder;
        /// CreateLibraryTempDirectory returns the actual folder made under it.
        /// </summary>
        private string LibraryTempFolder
        {
            get { return Path.Combine(_libraryPathProvider.FilePath, LibraryDefines.TempDirectory); }
        }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before any
        /// field is set.
        /// </summary>
        public LibraryExportManager(ILibraryPathProvider libraryPathProvider, ILibraryStorage libraryStorage,
            ILibraryPackageFileContentWriter libraryPackageFileContentWriter, IFileZipper fileZipper, IUniqueNameCreator uniqueNameCreator,
            ILibraryExportFilenameGetter libraryExportFilenameGetter, IReusableDialogWrapper reusableDialogWrapper, ITempDirectoryStorageManager tempDirectoryStorageManager,
            IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory, IErrorLogger errorLogger)
        {
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            _libraryStorage = libraryStorage ?? throw new ArgumentNullException(nameof(libraryStorage));
            _libraryPackageFileContentWriter = libraryPackageFileContentWriter ?? throw new ArgumentNullException(nameof(libraryPackageFileContentWriter));
            _fileZipper = fileZipper ?? throw new ArgumentNullException(nameof(fileZipper));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _libraryExportFilenameGetter = libraryExportFilenameGetter ?? throw new ArgumentNullException(nameof(libraryExportFilenameGetter));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Being async void, this returns to its caller at the first await, and the caller cannot
        /// observe exceptions, so failures are logged and shown here. A null export filename ends
        /// the call before any temp folder is created.
        /// </summary>
        public async void ExportAssets(List<string> assetItemNames)
        {
            var exportFilename = _libraryExportFilenameGetter.GetExportFilename();

            if (exportFilename == null)
            {
                return;
            }

            // Declared before the try so the finally block can reach it; if creating the folder
            // throws, the finally block receives the empty string.
            var tempFolder = string.Empty;
            try
            {
                tempFolder = _tempDirectoryStorageManager.CreateLibraryTempDirectory(LibraryTempFolder);

                await ExportAssets(assetItemNames, tempFolder, exportFilename);
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
                ShowExportErrorDialog();
            }
            finally
            {
                // Runs only after the awaited export has finished, whether it succeeded or failed.
                _tempDirectoryStorageManager.DeleteDirectory(tempFolder);
            }
        }

        private void ShowExportErrorDialog()
        {
            _reusableDialogWrapper.ShowModal(
                        string.Format(Resources.IDS_Camtasia_Library, "Camtasia"),
                        Resources.IDS_Library_Export_Error, MessageBoxContentImage.Error);
        }

        /// <summary>
        /// Exceptions from writing Packages.json or copying assets propagate to the caller's catch;
        /// failures the worker reports through WorkFailed are logged and shown with the same
        /// dialog.
        /// </summary>
        private async Task ExportAssets(List<string> assetItemNames, string tempFolder, string libzipFilename)
        {
            AddVersionFileToFolder(tempFolder);

            foreach (var assetItemName in assetItemNames)
            {
                CopyAssetToTempFolderUsingHardLink(assetItemName, tempFolder);
            }

            var directoryInfo = new DirectoryInfoWrap(tempFolder);
            var worker = _progressAsynchronousWorkerFactory.Create();

            worker.WorkFailed += (sender, eventArgs) =>
            {
                _errorLogger.LogException(eventArgs.Exception);
                ShowExportErrorDialog();
            };

            // The zipper receives the worker's Progress, so the worker's progress display follows
            // the compression.
            worker.AddWork(() => _fileZipper.CreateFromDirectoryAsync(directoryInfo, libzipFilename,
                                                                      worker.Progress),
                           Resources.IDS_Zipping_Library_Assets);
            // Awaited so the temp folder is kept until the archive is written; progress and
            // failures are reported by the worker.
            await worker.DoWorkAsync(Resources.IDS_Export_Library_As_Libzip, false, false);
        }

        public async Task ExportLibraryAsync(AssetViewModel library, string destination, IProgress<double> progress)
        {
            // A deferred query, enumerated once by the loop below; each FullItemName is a path
            // relative to the library folder.
            var itemNames = from item in library.Children select item.FullItemName;

            string tempFolder = _tempDirectoryStorageManager.CreateLibraryTempDirectory(LibraryTempFolder);

            AddVersionFileToFolder(tempFolder);
            foreach (var assetItemName in itemNames)
            {
                CopyAssetToTempFolderUsingHardLink(assetItemName, tempFolder);
            }

            // For example, destination C:\Out and library "Icons" give C:\Out\Icons.libzip, which
            // GetUniqueFileName may alter to avoid a name already taken.
            var zipFileName = _uniqueNameCreator.GetUniqueFileName(Path.Combine(destination, library.ItemName + ".libzip"));
            await _fileZipper.CreateFromDirectoryAsync(new DirectoryInfoWrap(tempFolder), zipFileName, progress);

            // Reached only when copying and zipping complete without an exception.
            _tempDirectoryStorageManager.DeleteDirectory(tempFolder);
        }

        private void AddVersionFileToFolder(string tempFolder)
        {
            // Written at the root of the temp folder, beside the asset folders, so the archive
            // carries LibraryDefines.Version.
            var packageFileName = Path.Combine(tempFolder, "Packages.json");
            _libraryPackageFileContentWriter.WritePackageFileContents(packageFileName, LibraryDefines.Version);
        }

        /// <summary>
        /// Assets are flattened to their last path segment, so "A\logo" and "B\logo" would collide;
        /// the second gets a number appended by GetUniqueNameByAppendingNumber.
        /// </summary>
        private void CopyAssetToTempFolderUsingHardLink(string assetItemName, string tempFolder)
        {
            var libraryPath = _libraryPathProvider.FilePath;
            var adjustedName = TrimToAssetName(assetItemName);
            // Despite its name, this tests for a folder in the temp folder, not in the library.
            Func<string, bool> ExistsInLibrary = (string name) => _libraryStorage.DirectoryExist(Path.Combine(tempFolder, name));
            adjustedName = _uniqueNameCreator.GetUniqueNameByAppendingNumber(adjustedName, ExistsInLibrary, true);
            var newFolder = Path.Combine(tempFolder, adjustedName);
            var oldFolder = Path.Combine(libraryPath, assetItemName);
            // If the chosen folder still exists in the temp folder, the asset is skipped rather
            // than merged into it.
            if (_libraryStorage.DirectoryExist(newFolder))
            {
                return;
            }
            // Copies the asset's library folder into the temp folder under the adjusted name.
            _libraryStorage.CopyFolderUnderCurrentFolder(adjustedName, tempFolder, oldFolder);
        }

        private string TrimToAssetName(string assetItemName)
        {
            string libraryItemFolderString = NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"\");
            // Keeps the text after the last backslash, so "Motion\Intro" becomes "Intro"; with no
            // backslash, LastIndexOf gives -1, the start index is 0 and the whole name is kept.
            return assetItemName.Substring(assetItemName.LastIndexOf(libraryItemFolderString) + 1);
        }
    }
}
