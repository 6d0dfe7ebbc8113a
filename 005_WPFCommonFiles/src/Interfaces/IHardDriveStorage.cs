using System;
using System.IO;

namespace SharedManagedTypes.IOHelpers {
	// Infrastructure layer
	//
	// This interface and the implementing class allow for unit testing of methods that
	// would otherwise interact with the filesystem.
	public interface IHardDriveStorage {
		/// <summary>
		/// Methods returning bool report success or existence; void methods give no result to the
		/// caller.
		/// </summary>
		bool FileExist(string fileName);
		bool DirectoryExist(string dirName);
		void DeleteDirectoryRecursive(string path);
		bool DeleteDirectory(string dirName);
		void DeleteFile(string fileName);
		bool IsDirectoryEmpty(string path);

		bool HasSubDirectory(string folderPath);

		/// <summary>
		/// MoveDirectoryNative returns a success flag, unlike MoveDirectory, which returns nothing.
		/// </summary>
		void MoveDirectory(string oldPath, string newPath);
		bool MoveDirectoryNative(string oldPath, string newPath);

		void CopyFile(string oldPath, string newPath);
		string[] GetSubDirectories(string folderPath);
		string[] GetFiles(string folderPath);

		/// <summary>
		/// The predicate filters the files found in folderPath by their FileInfo.
		/// </summary>
		string[] GetFiles(string folderPath, Func<FileInfo, bool> where);
		bool CreateNewFolder(string dirPath);
		bool HaveDuplicateName(string srcDir, string destParentDir);
		bool CreateFolderUnderDir(string newFolderName, string dirPath);
		string CurrentDirName(string srcDirPath);
		string ParentDirPath(string srcDirPath);
		bool WriteStringToFile(string destFileName, string data);
		bool MoveFileWithReplace(string oldPath, string newPath);
		bool IsFilePathTooLong(string filePath);
		bool IsDirectoryPathTooLong(string directoryPath);

		/// <summary>Returns the amount of disk space available to the current user on the specified drive</summary>
		/// <param name="driveName">Drive letter or drive name, such as "C:"</param>
		/// <returns>The amount of disk space available in bytes</returns>
		long GetAvailableFreeSpaceOnDrive(string driveName);
		/// <summary>
		/// Lets callers tell local fixed drives apart from network or removable ones.
		/// </summary>
		bool IsPathOnNetworkOrRemovableDrive(string path);
        void CheckNewDirectoryContainsPathThatIsTooLong(string oldPath, string newPath);
    }
}
