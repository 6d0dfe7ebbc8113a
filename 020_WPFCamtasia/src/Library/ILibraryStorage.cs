using System;
using System.IO;
using InteropDependencies.AssetLibrary;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// File and directory access for the library, kept behind an interface so it can be replaced in
    /// tests.
    /// </summary>
    public interface ILibraryStorage
    {
        ILibraryAssetBasicProperty CreateAssetBasicProperty(string folderPath, string libraryRootFolder);
        /// <summary>
        /// Whether the folder holds an asset project file, which marks it as an asset rather than a
        /// plain folder.
        /// </summary>
        bool HasAssetProjFile(string folderPath);

        //File or Directory manipulation
        string MoveSrcIntoFolder(string srcDirPath, string destDirPath, string tempDirPath, CopyOption copyOption);

        void RenameDirectory(string oldDirPath, string newName);

        string CopyFolderUnderCurrentFolder(string newFolderName,
                                            string currentFolderFullPath,
                                            string sourceFolderFullPath);

        string AssetProjectFile(string folderPath);
        /// <summary>
        /// Returns whether the deletion finished, using tempDirectory along the way.
        /// </summary>
        bool CompleteDirectoryDelete(string tempDirectory, string targetDirectory);
        AssetPathInfo GetAssetPathInfo(string assetPath);
        bool FileExist(string fileName);
        bool DirectoryExist(string dirName);
        void DeleteDirectoryRecursive(string path);
        /// <summary>
        /// Returns false on failure; DeleteDirectoryRecursive has no result to check.
        /// </summary>
        bool DeleteDirectory(string dirName);
        void DeleteFile(string fileName);
        string[] GetSubDirectories(string folderPath);
        /// <summary>
        /// Only files for which the filter returns true are returned.
        /// </summary>
        string[] GetFiles(string folderPath, Func<FileInfo, bool> where);
        bool CreateNewFolder(string dirPath);
        /// <summary>
        /// True when destParentDir already has an entry named like srcDir.
        /// </summary>
        bool HaveDuplicateName(string srcDir, string destParentDir);
        string CurrentDirName(string srcDirPath);

        /// <summary>
        /// Checks whether a given file path is persisted on a network share or removable drive.
        /// </summary>
        /// <remarks>
        /// Note: This operation can be lengthy for network-based file paths due to time needed to make network calls over the network.
        /// </remarks>
        /// <param name="path">The file path to check. Should be an absolute file path.</param>
        /// <returns>
        /// true, if the file path resides on a network share or a removable drive; false otherwise.
        /// </returns>
        bool IsPathOnNetworkOrRemovableDrive(string path);
    }
}
