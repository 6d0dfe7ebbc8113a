using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Library;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Gate to hold methods from Camtasia core for use is Asset Library related to Camtasia 
    /// </summary>
    public interface IAssetLibraryGate : IUncertain
    {
        /// <summary>
        /// Add media to the timeline
        /// </summary>
        /// <param name="fileNames"></param>
        void AddAssetsToTimeline(List<string> fileNames);

        /// <summary>
        /// Update last used date for assets
        /// </summary>
        /// <param name="fileNames"></param>
        void UpdateLastUsedDateForAssets(List<string> fileNames);


        /// <summary>
        /// Raised when an asset has been added to the library, so views can refresh without
        /// polling.
        /// </summary>
        event EventHandler<LibraryAssetAddedEventArgs> AssetAdded;

        /// <summary>
        /// Raised when an asset is used, which pairs with UpdateLastUsedDateForAssets.
        /// </summary>
        event EventHandler<LibraryAssetUsedEventArgs> AssetUsed;

        /// <summary>
        /// Handlers resolve an asset id to its path through the event args, so more than one
        /// subscriber may answer the same lookup.
        /// </summary>
        event EventHandler<FindAssetPathWithAssetIdEventArgs> FindAssetPathWithAssetId;

        /// <summary>
        /// Raised when an add fails, so a silent import can still report the failure.
        /// </summary>
        event EventHandler<LibraryAssetFailedToBeAddedEventArgs> AssetFailedToBeAdded;

        /// <summary>
        /// Create asset from selection
        /// </summary>
        /// <param name="assetParentFolder"></param>
        /// <param name="assetDisplayName"></param>
        /// <param name="shouldUseCanvasSize"></param>
        /// <returns></returns>
        bool CreateAssetFromSelection(string assetParentFolder, string assetDisplayName, bool shouldUseCanvasSize);

        /// <summary>
        /// Is media on timeline selected
        /// </summary>
        /// <returns></returns>
        bool CanAddSelectionToLibrary();

        /// <summary>
        /// Create an asset asynchronously
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="destinationName"></param>
        void CreateAssetFromFiles(IEnumerable<string> fileNames, string destinationName, bool isSilentImport, Guid importId);

        /// <summary>
        /// Save thumbnail image
        /// </summary>
        /// <param name="assetPath"></param>
        void SaveThumbImageForAsset(string assetPath);

        /// <summary>
        /// Save Basic information like, ASSETID, Creator and Created by and Last UsedDate for asset in the Info.Json
        /// </summary>
        /// <param name="assetPath"></param>
        void SaveBasicInfoForAsset(string assetPath);

        /// <summary>
        /// Load Basic information like, ASSETID, Creator and Created by and Last UsedDate for asset in the Info.Json
        /// </summary>
        /// <param name="infoFilename"></param>
        /// <param name="prop"></param>
        void LoadBasicInfoForAsset(string infoFilename, ILibraryAssetBasicProperty prop);

        /// <summary>
        /// Gets all Media IDs from selection and return list of ids
        /// Use this with the clip operation to group clips
        /// We want the Media IDs so that we can create canned clips out of this selection
        /// </summary>
        /// <returns></returns>
        List<ObjectId> GetMediaIdsFromSelection();

        /// <summary>
        /// Writes the package file and stamps it with the given library version.
        /// </summary>
        void WritePackageFileContents(string filePath, string libraryVersion);

        /// <summary>
        /// Writes the asset info to the Info.Json at the given path.
        /// </summary>
        void WriteInfoJson(string filePath, Asset30Info assetInfo);
        /// <summary>
        /// Used to check whether an asset id is still used by the host before it is removed or
        /// replaced.
        /// </summary>
        bool AssetInUseByCamtasia(string assetId);

        /// <summary>
        /// Replaces the media selected on the timeline, as directed by the given option.
        /// </summary>
        void ReplaceSelectedMediaOnTimeline(string replacementMedia, ReplaceMediaOptions replaceMediaOption);
    }
}
