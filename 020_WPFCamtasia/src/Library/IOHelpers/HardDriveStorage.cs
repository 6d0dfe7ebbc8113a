/*
 * Carries out local disk work for IHardDriveStorage by calling the System.IO static classes
 * directly, plus one kernel32 MoveFileEx call for native moves. Most members let System.IO
 * exceptions reach the caller. WriteStringToFile and MoveFileWithReplace instead turn IO and
 * access errors into false. The folder create and delete helpers return false for a missing or
 * already existing folder instead of throwing. CheckNewDirectoryContainsPathThatIsTooLong uses the
 * two length tests to vet a folder move ahead of MoveDirectory or MoveDirectoryNative.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace SharedManagedTypes.IOHelpers
{
    /// <summary>
    /// IHardDriveStorage on the local file system. Paths are too long at the file system's classic
    /// limits: 260 characters for a file, 248 for a directory.
    /// </summary>
    public class HardDriveStorage : IHardDriveStorage
    {
        /// <summary>
        /// The length tests use &gt;=, so a 260-character file path already counts as too long,
        /// while 259 passes.
        /// </summary>
        private const int MaxFilePathLength = 260;
        private const int MaxDirectoryPathLength = 248;

        public bool FileExist(string fileName) => File.Exists(fileName);

        public bool DirectoryExist(string dirName) => Directory.Exists(dirName);

        public void DeleteDirectoryRecursive(string path) => Directory.Delete(path, true);

        /// <summary>
        /// Deletes the folder with all it holds; false when there is no such folder.
        /// </summary>
        public bool DeleteDirectory(string dirName)
        {
            if (!Directory.Exists(dirName))
            {
                return false;
            }

            Directory.Delete(dirName, true);
            return true;
        }

        public void DeleteFile(string fileName) => File.Delete(fileName);

        /// <summary>
        /// Any() stops at the first entry, so a large folder is not listed in full; a missing
        /// folder throws DirectoryNotFoundException.
        /// </summary>
        public bool IsDirectoryEmpty(string path) => !Directory.EnumerateFileSystemEntries(path).Any();

        public bool HasSubDirectory(string folderPath) => Directory.EnumerateDirectories(folderPath).Any();

        public void MoveDirectory(string oldPath, string newPath) => Directory.Move(oldPath, newPath);

        /// <summary>
        /// Moves the folder with the Windows move call; false when it fails.
        /// </summary>
        public bool MoveDirectoryNative(string oldPath, string newPath) => MoveFileEx(oldPath, newPath, MoveFileWriteThrough);

        private const uint MoveFileWriteThrough = 0x8;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool MoveFileEx(string existingFileName, string newFileName, uint flags);

        public void CopyFile(string oldPath, string newPath) => File.Copy(oldPath, newPath);

        public string[] GetSubDirectories(string folderPath) => Directory.GetDirectories(folderPath);

        public string[] GetFiles(string folderPath) => Directory.GetFiles(folderPath);

        public string[] GetFiles(string folderPath, Func<FileInfo, bool> where)
        {
            // Only the folder's own files are searched, not its subfolders; the predicate sees
            // each FileInfo and the matching files' full paths are returned.
            return new DirectoryInfo(folderPath).GetFiles().Where(where).Select(file => file.FullName).ToArray();
        }

        /// <summary>
        /// False when the folder already exists.
        /// </summary>
        public bool CreateNewFolder(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                return false;
            }

            Directory.CreateDirectory(dirPath);
            return true;
        }

        public bool HaveDuplicateName(string srcDir, string destParentDir)
        {
            // Only a folder counts: srcDir C:\a\clips and destParentDir D:\b check D:\b\clips, and
            // a file with that name there still gives false.
            return Directory.Exists(Path.Combine(destParentDir, CurrentDirName(srcDir)));
        }

        /// <summary>
        /// False when the parent folder does not exist.
        /// </summary>
        public bool CreateFolderUnderDir(string newFolderName, string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                return false;
            }

            Directory.CreateDirectory(Path.Combine(dirPath, newFolderName));
            return true;
        }

        public string CurrentDirName(string srcDirPath) => new DirectoryInfo(srcDirPath).Name;

        /// <summary>
        /// Null for a root such as C:\, which has no parent.
        /// </summary>
        public string ParentDirPath(string srcDirPath) => new DirectoryInfo(srcDirPath).Parent?.FullName;

        public bool WriteStringToFile(string destFileName, string data)
        {
            try
            {
                File.WriteAllText(destFileName, data);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void AppendTextToFile(string fileName, string text) => File.AppendAllText(fileName, text);

        public bool MoveFileWithReplace(string oldPath, string newPath)
        {
            try
            {
                // Overwrite is true, so an existing file at newPath is replaced instead of causing
                // a failure.
                File.Move(oldPath, newPath, true);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public bool IsFilePathTooLong(string filePath) => filePath.Length >= MaxFilePathLength;

        public bool IsDirectoryPathTooLong(string directoryPath) => directoryPath.Length >= MaxDirectoryPathLength;

        public long GetAvailableFreeSpaceOnDrive(string driveName) => new DriveInfo(driveName).AvailableFreeSpace;

        public bool IsPathOnNetworkOrRemovableDrive(string path)
        {
            var fullPath = Path.GetFullPath(path);
            // UNC paths are counted as network before DriveInfo is reached, because DriveInfo
            // rejects a UNC root.
            if (fullPath.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return true;
            }

            // GetPathRoot turns C:\x\y into C:\, which is the drive name DriveInfo expects.
            var driveType = new DriveInfo(Path.GetPathRoot(fullPath)).DriveType;
            return driveType == DriveType.Network || driveType == DriveType.Removable;
        }

        /// <summary>
        /// Throws PathTooLongException when the new folder, or anything in the old folder moved
        /// under it, would have a path that is too long.
        /// </summary>
        public void CheckNewDirectoryContainsPathThatIsTooLong(string oldPath, string newPath)
        {
            // The new folder's own length is checked first, so this can throw even when oldPath
            // does not exist.
            if (IsDirectoryPathTooLong(newPath))
            {
                throw new PathTooLongException(newPath);
            }

            // With no source folder there are no moved entries to test, so only the check above
            // applies.
            if (!Directory.Exists(oldPath))
            {
                return;
            }

            foreach (var entry in Directory.EnumerateFileSystemEntries(oldPath, "*", SearchOption.AllDirectories))
            {
                // Rebases each entry onto the new folder: oldPath C:\a, entry C:\a\b\c.mp4 and
                // newPath D:\long give D:\long\b\c.mp4.
                var movedPath = Path.Combine(newPath, Path.GetRelativePath(oldPath, entry));
                // Folders are held to the 248 limit and files to the 260 limit; the first entry
                // over its limit stops the scan with an exception.
                if (Directory.Exists(entry) ? IsDirectoryPathTooLong(movedPath) : IsFilePathTooLong(movedPath))
                {
                    throw new PathTooLongException(movedPath);
                }
            }
        }
    }
}
