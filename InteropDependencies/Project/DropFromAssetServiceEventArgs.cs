using System;

namespace InteropDependencies.Project
{
    /// <summary>
    /// Raised when an online asset was dropped on a placeholder in the project; the handler downloads
    /// the asset and puts it in place.
    /// </summary>
    public class DropFromAssetServiceEventArgs : EventArgs
    {
        public DropFromAssetServiceEventArgs(string assetMetaDataIdentifier, string assetServiceDownloadPath, string assetCategoryID,
            string assetName, bool assetIsPaidAsset)
        {
            AssetMetaDataIdentifier = assetMetaDataIdentifier;
            AssetServiceDownloadPath = assetServiceDownloadPath;
            AssetCategoryID = assetCategoryID;
            AssetName = assetName;
            AssetIsPaidAsset = assetIsPaidAsset;
        }

        public string AssetMetaDataIdentifier { get; }

        public string AssetServiceDownloadPath { get; }

        public string AssetCategoryID { get; }

        public string AssetName { get; }

        public bool AssetIsPaidAsset { get; }
    }
}
