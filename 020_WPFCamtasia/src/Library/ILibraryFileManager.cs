/*
 * File-level operations on the asset library: loading it for a culture code; creating, renaming,
 * copying, moving and deleting folders and libraries; and mapping tree paths to disk paths. An
 * AddAssetToTree event is declared alongside a call that loads newly added assets under a parent
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibraryFileManager
    {
        Task LoadLibraryAsync(string cultureCode);

        /// <summary>
        /// The caller passes in both lists, and the deleted and undeleted items are collected into
        /// them.
        /// </summary>
        void DeleteLibraryItemRecursive(AssetViewModel targetVM, List<AssetViewModel> successfulDeletions,
                                        List<AssetViewModel> unsuccessfulDeletions);

        void RenameAssetFolder(string oldFullItemPath, string newName);

        bool CreateNewFolder(string parentFullItemName, string newFolderName);

        /// <summary>
        /// Returns a string and takes a CopyOption that decides how a name clash is treated.
        /// </summary>
        string MoveAssetIntoFolder(string srcFullItemPath, string destinationFullItemPath, CopyOption copyOption);

        string FullDiskPath(string fullNodePath);

        AssetViewModel LoadAssetFolder(string assetFolder, AssetViewModel parentAsset = null);

        void CreateNewBlankLibrary(string newLibraryPath);

        void CreateNewLibrary(string newLibraryName, string sourceLibraryFullPath);

        string NewLibraryPath(string newLibraryName);

        void CleanUpInvalidUserLibrary(string libraryName);

        bool AssetExistOnDisk(string assetFullItemPath);

        string CopyAssetToLibrary(string assetPath, string destinationLibraryPath);

        void CleanUpUnfinishedAssetCopy(string newParentFolder);

        event EventHandler<AddAssetToTreeEventArgs> AddAssetToTree;

        void LoadNewlyAddedAssetsToTree(IEnumerable<string> assetsToBeLoaded,
                                        AssetViewModel parentAssetViewModel,
                                        bool selectAssets);

        void RenameLibrary(string oldLibraryPath, string newName);

        void DeleteLibrary(AssetViewModel library);
    }
}
