using System.IO;
using System.Linq;
using System.Windows;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Localization.Library;
using WPFCamtasia.ViewModel;
using WPFElementsRes.Properties;
using ILibraryAssetBasicProperty = InteropDependencies.AssetLibrary.ILibraryAssetBasicProperty;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Accesses the hard drive for the library folders and asset files.
    /// </summary>
    internal class HardDriveStorage : IHardDriveStorage
    {
        /// <summary>
        /// Deletes the dir.
        /// </summary>
        /// <param name="dirName">Name of the dir.</param>
        public bool DeleteDirectory(string dirName)
        {
            // A missing directory returns false rather than throwing.
            if (!Directory.Exists(dirName))
            {
                return false;
            }

            var dirToDelete = new DirectoryInfo(dirName);
            // Recursive: removes all files and subfolders as well.
            dirToDelete.Delete(true);
            return true;
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public bool DeleteFile(string fileName)
        {
            if (!FileExist(fileName))
            {
                return false;
            }

            var fileInfo = new FileInfo(fileName);
            fileInfo.Delete();
            return true;
        }

        /// <summary>
        /// Determine whether a local file exists.
        /// </summary>
        public bool FileExist(string fileName)
        {
            return File.Exists(fileName);
        }

        /// <summary>
        /// Checks whether the dir has any sub-directories.
        /// </summary>
        public bool HasSubDirectory(string folderPath)
        {
            // Lists every subfolder just to test the count; a missing folder throws.
            return GetSubDirectories(folderPath).Length > 0;
        }

        /// <summary>
        /// Gets the sub directories.
        /// </summary>
        public DirectoryInfo[] GetSubDirectories(string folderPath)
        {
            var folder = new DirectoryInfo(folderPath);
            return folder.GetDirectories();
        }

        /// <summary>
        /// Gets the files.
        /// </summary>
        public FileInfo[] GetFiles(string folderPath)
        {
            var folder = new DirectoryInfo(folderPath);
            return folder.GetFiles();
        }

        /// <summary>
        /// Gets the files that need to have a given extension.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="searchPattern">The extension to examine.</param>
        public FileInfo[] GetFiles(string folderPath, string searchPattern)
        {
            var folder = new DirectoryInfo(folderPath);
            // The pattern is matched by the file system; "*.assetproj" lists asset project files
            // in this folder only, not in subfolders.
            return folder.GetFiles(searchPattern);
        }

        /// <summary>
        /// Checks whether a dir is a valid library folder or not.
        /// If a dir is empty, it's valid.
        /// If a dir has sub-folders, it's valid, since it might be a category and user would like drag and drop somthing in it.
        /// Otherwise it's valid only if it contains an asset file.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        public bool IsValidLibraryFolder(string folderPath)
        {
            // Order: an empty folder or one with subfolders is valid before any files are
            // inspected; otherwise only a top-level .assetproj file makes it valid.
            if (IsDirectoryEmpty(folderPath))
            {
                return true;
            }
            if (HasSubDirectory(folderPath))
            {
                return true;
            }
            var files = GetFiles(folderPath, "*.assetproj".NeverTranslate());
            return files.Any();
        }

        public bool IsDirectoryEmpty(string path)
        {
            // Stops at the first entry found instead of listing the whole folder; a missing path
            // throws.
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        /// Creates the asset basic property.
        /// </summary>
        public ILibraryAssetBasicProperty CreateAssetBasicProperty(string assetDirName)
        {
            var basicProperty = new LibraryAssetBasicProperty();
            var dir = new DirectoryInfo(assetDirName);
            basicProperty.Category = GetLibraryCategoryFromDirectory(assetDirName);
            var files = dir.GetFiles("*.assetproj".NeverTranslate());

            // A folder either contains sub-folders or is empty.
            basicProperty.IsFolder = (dir.GetDirectories().Length != 0) || IsDirectoryEmpty(assetDirName);
            // A non-folder directory must hold at least one .assetproj file; the first one listed
            // gives Path, and only its file name is kept.
            basicProperty.Path = basicProperty.IsFolder ? string.Empty : files[0].Name;
            basicProperty.DisplayName = dir.Name;
            basicProperty.ParentFolder = dir.Parent.FullName;

            return basicProperty;
        }

        /// <summary>
        /// Gets the type of the library from directory.
        /// </summary>
        public string GetLibraryCategoryFromDirectory(string assetDirName)
        {
            var rootDir = Directory.GetDirectoryRoot(assetDirName);
            var currentDir = new DirectoryInfo(assetDirName);
            // Climbs until the drive root, whose Name equals the root string. Returns the name of
            // the folder directly below the one named LibraryDefines.Library40: for ...\<that
            // folder>\Icons\Arrows the result is "Icons". Without such an ancestor the result is
            // an empty string.
            while (currentDir.Name != rootDir)
            {
                if (currentDir.Parent.Name == LibraryDefines.Library40)
                {
                    return currentDir.Name;
                }
                currentDir = currentDir.Parent;
            }
            return string.Empty;
        }

        public string CombinePath(string rootPath, string fullNodePath)
        {
            return Path.Combine(rootPath, fullNodePath);
        }

        public void RenameAssetFolder(string oldDirPath, string newName)
        {
            var oldDir = new DirectoryInfo(oldDirPath);
            // Stays in the same parent; throws if a folder with the new name already exists there.
            oldDir.MoveTo(CombinePath(oldDir.Parent.FullName, newName));
        }

        public bool CreateNewFolder(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                // Returns false for an existing folder; CreateDirectory also creates any missing
                // parent folders.
                return false;
            }

            Directory.CreateDirectory(dirPath);
            return true;
        }

        public bool CreateFolderUnderDir(string newFolderName, string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                return false;
            }

            // Returns true even if the subfolder already existed, because CreateDirectory does not
            // fail in that case.
            Directory.CreateDirectory(Path.Combine(dirPath, newFolderName));
            return true;
        }

        public bool HaveDuplicateName(string srcDir, string destParentDir)
        {
            var sourceDir = new DirectoryInfo(srcDir);
            // Only folders count as duplicates; a file with the same name is not detected.
            return Directory.Exists(CombinePath(destParentDir, sourceDir.Name));
        }

        public string CurrentDirName(string srcDirPath)
        {
            var sourceDir = new DirectoryInfo(srcDirPath);
            return sourceDir.Name;
        }

        /// <summary>
        /// Moves the source dir to destination dir, and return new dir's name.
        /// </summary>
        public string MoveSrcIntoFolder(string srcDirPath, string destParentDir, CopyOption copyOption)
        {
            if (copyOption == CopyOption.CancelCopy)
            {
                // Cancel returns an empty name and leaves both folders untouched.
                return string.Empty;
            }

            var sourceDir = new DirectoryInfo(srcDirPath);
            var destDirFullName = CombinePath(destParentDir, sourceDir.Name);
            if (copyOption == CopyOption.Overwrite)
            {
                //destDir could not be empty, in case the src folder has some files that destDir does not have.
                //copy files one by one by calling File.Copy may produce error.
                //So instead, always delete the original destDir, and move the whole src directory to destDir.
                DeleteDirectory(destDirFullName);
            }

            if (copyOption == CopyOption.KeepBoth)
            {
                // Tries " (1)" up to " (999)" after the source name; once a free name is found,
                // later checks see it absent, so it is kept. With "Icons" and "Icons (1)" present,
                // the result is "Icons (2)".
                for (int i = 1; i < 1000; i++)
                {
                    if (Directory.Exists(destDirFullName))
                    {
                        var newDirName = sourceDir.Name + string.Format(" ({0})".NeverTranslate(), i);
                        destDirFullName = CombinePath(destParentDir, newDirName);
                    }
                }
            }

            // The whole folder moves as one unit; the returned value is the leaf name actually
            // used.
            sourceDir.MoveTo(destDirFullName);
            return new DirectoryInfo(destDirFullName).Name;
        }
    }

    /// <summary>
    /// Immutable record of one move: source path, success flag, chosen option and resulting name.
    /// </summary>
    public class MoveResult
    {
        public MoveResult(string srcItemPath, bool result, CopyOption copyOption, string newName)
        {
            SrcItemPath = srcItemPath;
            Result = result;
            Option = copyOption;
            NewName = newName;
        }

        public string SrcItemPath { get; }
        public bool Result { get; }
        public CopyOption Option { get; }
        public string NewName { get; }
    }
}
