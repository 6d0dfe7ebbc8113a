using System;
using System.Collections.Generic;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Gate through which the engine creates, reads and uses library assets.
    /// </summary>
    public interface IAssetLibraryGate
    {
        event EventHandler<LibraryAssetAddedEventArgs> AssetAdded;

        event EventHandler<LibraryAssetUsedEventArgs> AssetUsed;

        event EventHandler<LibraryAssetFailedToBeAddedEventArgs> AssetFailedToBeAdded;

        event EventHandler<RemarkableLibraryAssetAddedEventArgs> RemarkableAssetAdded;

        event EventHandler<RemarkableLibraryAssetUsedEventArgs> RemarkableAssetUsed;

        /// <summary>
        /// Raised when the engine needs the path of an asset it knows only by id.
        /// </summary>
        event EventHandler<FindAssetPathWithAssetIdEventArgs> FindAssetPathWithAssetId;

        /// <summary>
        /// Starts loading the library; assets arrive through <see cref="AssetAdded"/>.
        /// </summary>
        void BeginLoadLibrary();

        void AddAssetsToTimeline(List<string> fileNames);

        void UpdateLastUsedDateForAssets(List<string> fileNames);

        bool CanAddSelectionToLibrary();

        void AddSelectionToLibrary();

        bool CreateAssetFromSelection(string assetParentFolder, string assetDisplayName, bool shouldUseCanvasSize = false);

        void CreateAssetFromFiles(IEnumerable<string> fileNames, string destinationName, bool isSilentImport, Guid importId);

        void CreateRemarkableAssetFromFiles(List<string> fileNames, string destinationName);

        List<ObjectId> GetMediaIdsFromSelection();

        void SaveThumbImageForAsset(string assetPath);

        void SaveBasicInfoForAsset(string assetPath);

        void LoadBasicInfoForAsset(string infoFileName, ILibraryAssetBasicProperty assetProperty);

        void WritePackageFileContents(string filePath, string libraryVersion);

        void WriteInfoJson(string filePath, Asset30Info assetInfo);

        bool AssetInUseByCamtasia(string assetId);

        /// <summary>
        /// Replaces the placeholder media that carries the identifier with the downloaded asset.
        /// </summary>
        void FindAndReplaceMediaOnTimelineWithAsset(string metaDataIdentifier, string assetFile);

        void ReplaceSelectedMediaOnTimeline(string replacementMediaPath, ReplaceMediaOptions replaceMediaOption);
    }
}
