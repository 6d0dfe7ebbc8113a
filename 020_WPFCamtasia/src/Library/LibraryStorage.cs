/*
 * Manages library asset folders on disk through three injected services: a storage abstraction, a
 * hard-link creator and a unique-name generator. Rename and move check path length before touching
 * disk, and most storage exceptions are turned into library-specific exceptions that name the
 * target path. A copy creates a uniquely named folder, hard-links immutable files, copies mutable
 * files, then recurses into subfolders. When that fails, RootCopyPath is rewritten on the way up
 * so it names the outermost folder. Overwrite clears an existing destination by moving it into a
 * temp folder under a GUID name and deleting it there.
 */
using System;
using System.IO;
using System.Linq;
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.Library;
using WPFCamtasia.Library.Exceptions;
using WPFSharedFiles;

namespace WPFCamtasia.Library
{
    public class LibraryStorage : ILibraryStorage
    {
        readonly IHardDriveStorage _hardDriveStorage;
        readonly IHardLink _hardLink;
        readonly IUniqueNameCreator _uniqueNameCreator;

        /// <summary>
        /// All three services are required, so a null argument fails here at construction rather
        /// than on first use.
        /// </summary>
        public LibraryStorage(
            IHardDriveStorage hardDriveStorage,
            IHardLink hardLink,
            IUniqueNameCreator uniqueNameCreator)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _hardLink = hardLink ?? throw new ArgumentNullException(nameof(hardLink));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
        }

        public bool HasAssetProjFile(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                throw new ArgumentNullException(nameof(folderPath),
                    "Folder path must not be null or empty".NeverTranslate());
            }

            // An empty folder returns false without listing files.
            if (_hardDriveStorage.IsDirectoryEmpty(folderPath))
            {
                return false;
            }

            // True when at least one file in the folder matches the asset-project matcher.
            return _hardDriveStorage.GetFiles(folderPath, LibraryDefines.AssetProjMatcher).Any();
        }

        public void RenameDirectory(string oldDirPath, string newName)
        {
            if (string.IsNullOrEmpty(oldDirPath))
            {
                throw new ArgumentNullException(nameof(oldDirPath),
                    "Old path must not be null or empty".NeverTranslate());
            }

            if (string.IsNullOrEmpty(newName))
            {
                throw new ArgumentNullException(nameof(newName),
                    "New name must not be null or empty".NeverTranslate());
            }

            // The new folder is a sibling of the old one: C:\Lib\Intro renamed to Outro becomes
            // C:\Lib\Outro.
            var parentPath = Path.GetDirectoryName(oldDirPath);
            string newDirPath = Path.Combine(parentPath, newName);
            try
            {
                // This length check runs before any move, so a rename that is too long fails with
                // nothing moved.
                _hardDriveStorage.CheckNewDirectoryContainsPathThatIsTooLong(oldDirPath, newDirPath);
            }
            catch (PathTooLongException e)
            {
                throw new LibraryRenamePathTooLongException(newDirPath, e);
            }

            try
            {
                // PathTooLongException derives from SystemException, so its handler must come
                // first or it would fall into the native retry below.
                _hardDriveStorage.MoveDirectory(oldDirPath, newDirPath);
            }
            catch (PathTooLongException e)
            {
                throw new LibraryRenamePathTooLongException(newDirPath, e);
            }
            catch (SystemException e)
            {
                // Small number of people running into this issue where MoveDirectory fails when renaming a folder which contains an open file.
                // Unsure of the cause, but have observed that the same MoveDirectory invocation will succeed when executed
                // via CMD.EXE, for whatever reason.
                if (!_hardDriveStorage.MoveDirectoryNative(oldDirPath, newDirPath))
                {
                    // Thrown only when the native fallback also reports failure, with the first
                    // exception kept as the inner one.
                    throw new LibraryRenameFailedException(newDirPath, e);
                }
            }
        }

        public ILibraryAssetBasicProperty CreateAssetBasicProperty(string folderPath, string libraryRootFolder)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                throw new ArgumentNullException(nameof(folderPath),
                    "Folder path must not be null or empty".NeverTranslate());
            }

            if (string.IsNullOrEmpty(libraryRootFolder))
            {
                throw new ArgumentNullException(nameof(libraryRootFolder),
                    "Library root folder path must not be null or empty".NeverTranslate());
            }

            // A path without the asset-folder extension is a plain folder, and plain folders get
            // an empty Path.
            var isFolder = !LibraryHelper.HasAssetFolderExtension(folderPath);
            var category = LibraryHelper.GetLibraryCategoryFromDirectory(folderPath, libraryRootFolder);
            // For an asset, Path holds only the file name of its first project file, not its full
            // path.
            var path = isFolder
                ? string.Empty
                : Path.GetFileName(AssetProjectFile(folderPath));
            // DisplayName is the last path segment with the asset-folder extension removed.
            var displayName = LibraryHelper.RemoveAssetFolderExtension(_hardDriveStorage.CurrentDirName(folderPath));
            var parentFolder = _hardDriveStorage.ParentDirPath(folderPath);
            return new LibraryAssetBasicProperty
            {
                Category = category,
                IsFolder = isFolder,
                Path = path,
                DisplayName = displayName,
                ParentFolder = parentFolder
            };
        }

        public string MoveSrcIntoFolder(string srcDirPath, string destDirPath, string tempDirPath, CopyOption copyOption)
        {
            if (string.IsNullOrEmpty(srcDirPath))
            {
                throw new ArgumentNullException(nameof(srcDirPath),
                    "Source path must not be null or empty".NeverTranslate());
            }

            if (string.IsNullOrEmpty(destDirPath))
            {
                throw new ArgumentNullException(nameof(destDirPath),
                    "Destination path must not be null or empty".NeverTranslate());
            }

            if (string.IsNullOrEmpty(tempDirPath))
            {
                throw new ArgumentNullException(nameof(tempDirPath),
                    "Temp path must not be null or empty".NeverTranslate());
            }

            // CancelCopy touches nothing on disk and returns an empty string in place of a name.
            if (copyOption == CopyOption.CancelCopy)
            {
                return string.Empty;
            }

            var srcDirName = _hardDriveStorage.CurrentDirName(srcDirPath);
            string resultPath = Path.Combine(destDirPath, srcDirName);
            // KeepBoth keeps the existing destination, and the value from GetUniqueDirectory is
            // joined to destDirPath as a name.
            if (copyOption == CopyOption.KeepBoth)
            {
                resultPath = Path.Combine(destDirPath, _uniqueNameCreator.GetUniqueDirectory(resultPath, ".asset"));
            }

            // This check comes before the Overwrite delete, so a destination path that is too long
            // leaves the existing folder in place. Unlike RenameDirectory, the exception is not
            // wrapped here.
            _hardDriveStorage.CheckNewDirectoryContainsPathThatIsTooLong(srcDirPath, resultPath);

            // Overwrite clears any folder already at the destination before the move.
            if (copyOption == CopyOption.Overwrite)
            {
                CompleteDirectoryDelete(tempDirPath, resultPath);
            }

            _hardDriveStorage.MoveDirectory(srcDirPath, resultPath);
            var resultName = _hardDriveStorage.CurrentDirName(resultPath);
            // Returns the final folder name without its asset extension. Under KeepBoth this may
            // differ from the source name.
            return LibraryHelper.RemoveAssetFolderExtension(resultName);
        }

        /// <summary>
        /// Only null is rejected here; empty strings are passed on to the path and storage calls.
        /// </summary>
        public string CopyFolderUnderCurrentFolder(string newFolderName, string currentFolderFullPath, string sourceFolderFullPath)
        {
            if (newFolderName == null)
            {
                throw new ArgumentNullException(nameof(newFolderName), "Cannot copy asset with invalid folder name".NeverTranslate());
            }

            if (currentFolderFullPath == null)
            {
                throw new ArgumentNullException(nameof(currentFolderFullPath), "Cannot copy asset with invalid current folder path".NeverTranslate());
            }

            if (sourceFolderFullPath == null)
            {
                throw new ArgumentNullException(nameof(sourceFolderFullPath), "Cannot copy asset with invalid source folder path".NeverTranslate());
            }

            // A unique name is chosen so the copy never lands on an existing sibling folder.
            var folderName = _uniqueNameCreator.GetUniqueDirectory(Path.Combine(currentFolderFullPath, newFolderName),
                                                                   ".asset");
            var folderFullPath = Path.Combine(currentFolderFullPath, folderName);
            bool result;
            try
            {
                result = _hardDriveStorage.CreateFolderUnderDir(folderName, currentFolderFullPath);
            }
            catch (PathTooLongException e)
            {
                throw new LibraryCopyPathTooLongException(folderFullPath, e) { RootCopyPath = folderFullPath };
            }

            // A false result from folder creation is reported as a copy failure, with RootCopyPath
            // set to the intended folder.
            if (!result)
            {
                throw new LibraryCopyFailedException("Cannot copy asset because target folder creation failed".NeverTranslate()) { RootCopyPath = folderFullPath };
            }

            try
            {
                // Hard links share file data with the source, so only the mutable files are
                // duplicated byte for byte.
                CopyImmutableFilesAsHardLinks(sourceFolderFullPath, folderFullPath);
                CopyMutableFiles(sourceFolderFullPath, folderFullPath);
            }
            catch (PathTooLongException e)
            {
                throw new LibraryCopyPathTooLongException(folderFullPath, e) { RootCopyPath = folderFullPath };
            }
            catch (SystemException ex)
            {
                throw new LibraryCopyFailedException(folderFullPath, ex) { RootCopyPath = folderFullPath };
            }

            try
            {
                // Each subfolder goes through this same method under the new folder, so nested
                // folders get unique names and the same file handling.
                foreach (var subFolder in _hardDriveStorage.GetSubDirectories(sourceFolderFullPath))
                {
                    CopyFolderUnderCurrentFolder(_hardDriveStorage.CurrentDirName(subFolder), folderFullPath, subFolder);
                }
            }
            catch (LibraryCopyFailedException cfe)
            {
                // As the exception passes up through each level of recursion, every caller
                // overwrites RootCopyPath. The top-level caller therefore sees the outermost
                // folder it created.
                cfe.RootCopyPath = folderFullPath;
                throw;
            }

            // Returns the full path of the new top-level copy.
            return folderFullPath;
        }

        /// <summary>
        /// Returns the first matching project file, or null when there is none. Any exception, such
        /// as a missing folder, also gives null.
        /// </summary>
        public string AssetProjectFile(string folderPath)
        {
            try
            {
                var projFiles = _hardDriveStorage.GetFiles(folderPath, LibraryDefines.AssetProjMatcher);
                return projFiles.Any() ? projFiles[0] : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Moving the target to a GUID-named folder under tempDirectory frees the target path at
        /// once. The result reports whether the target path is gone, so it is true even if the
        /// later delete of the moved folder fails.
        /// </summary>
        public bool CompleteDirectoryDelete(string tempDirectory, string targetDirectory)
        {
            try
            {
                var guid = Guid.NewGuid().ToString();
                var randomizedDirectory = Path.Combine(tempDirectory, guid);
                _hardDriveStorage.MoveDirectory(targetDirectory, randomizedDirectory);
                _hardDriveStorage.DeleteDirectory(randomizedDirectory);
                return !_hardDriveStorage.DirectoryExist(targetDirectory);
            }
            catch (SystemException)
            {
                return !_hardDriveStorage.DirectoryExist(targetDirectory);
            }
        }

        /// <summary>
        /// A failed link throws LibraryCopyFailedException with RootCopyPath set to this folder;
        /// callers up the recursion replace that value.
        /// </summary>
        private void CopyImmutableFilesAsHardLinks(string sourceFolder, string destinationFolder)
        {
            // Create hard links to any file likely to be immutable (i.e not a project file)
            var immutableFiles = _hardDriveStorage.GetFiles(sourceFolder, LibraryDefines.ImmutableFileMatcher);
            foreach (var srcFile in immutableFiles)
            {
                var destFile = Path.Combine(destinationFolder, Path.GetFileName(srcFile));
                if (!_hardLink.CreateHardLink(destFile, srcFile))
                {
                    throw new LibraryCopyFailedException(("Cannot create hard link: " + srcFile + " => " + destFile).NeverTranslate())
                    {
                        RootCopyPath = destinationFolder
                    };
                }
            }
        }

        /// <summary>
        /// Each mutable file is copied under its own file name, so the copy can change without
        /// affecting the source.
        /// </summary>
        private void CopyMutableFiles(string sourceFolder, string destinationFolder)
        {
            // Create a true copy of any file that is mutable (i.e. project files)
            var mutableFiles = _hardDriveStorage.GetFiles(sourceFolder, LibraryDefines.MutableFileMatcher);
            foreach (var srcFile in mutableFiles)
            {
                var destFile = Path.Combine(destinationFolder, Path.GetFileName(srcFile));
                _hardDriveStorage.CopyFile(srcFile, destFile);
            }
        }

        /// <summary>
        /// Returns null for a folder that does not exist. ParentDirectory is null when the path is
        /// a drive root.
        /// </summary>
        public AssetPathInfo GetAssetPathInfo(string assetPath)
        {
            if (!DirectoryExist(assetPath))
            {
                return null;
            }

            var directoryInfo = new DirectoryInfo(assetPath);
            var parentPath = directoryInfo?.Parent?.FullName;
            return new AssetPathInfo
            {
                FullPath = directoryInfo.FullName,
                AssetDirectory = directoryInfo?.Name,
                ParentDirectory = parentPath
            };
        }

        /// <summary>
        /// The members from here to the end pass straight through to the storage abstraction, with
        /// no checks or exception wrapping of their own.
        /// </summary>
        public bool FileExist(string fileName)
        {
            return _hardDriveStorage.FileExist(fileName);
        }

        public bool DirectoryExist(string dirName)
        {
            return _hardDriveStorage.DirectoryExist(dirName);
        }

        public void DeleteDirectoryRecursive(string path)
        {
            _hardDriveStorage.DeleteDirectoryRecursive(path);
        }

        public bool DeleteDirectory(string dirName)
        {
            return _hardDriveStorage.DeleteDirectory(dirName);
        }

        public void DeleteFile(string fileName)
        {
            _hardDriveStorage.DeleteFile(fileName);
        }

        public string[] GetSubDirectories(string folderPath)
        {
            return _hardDriveStorage.GetSubDirectories(folderPath);
        }

        public string[] GetFiles(string folderPath, Func<FileInfo, bool> where)
        {
            return _hardDriveStorage.GetFiles(folderPath, where);
        }

        public bool CreateNewFolder(string dirPath)
        {
            return _hardDriveStorage.CreateNewFolder(dirPath);
        }

        public bool HaveDuplicateName(string srcDir, string destParentDir)
        {
            return _hardDriveStorage.HaveDuplicateName(srcDir, destParentDir);
        }

        public string CurrentDirName(string srcDirPath)
        {
            return _hardDriveStorage.CurrentDirName(srcDirPath);
        }

        public bool IsPathOnNetworkOrRemovableDrive(string path)
        {
            return _hardDriveStorage.IsPathOnNetworkOrRemovableDrive(path);
        }
    }
}
