/*
 * Declares downloads of assets for placeholders, either from an asset view model or from explicit
 * identifier, path, category, name and paid flag. It also declares a nullable event carrying
 * finished-download arguments, so raisers must allow for no subscribers.
 */
using Downloads;
using InteropDependencies.AssetLibrary;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCommonFiles.AssetService
{
    public interface IAssetServiceDownloadController
    {
        event EventHandler<AssetDownloadFinishedEventArgs>? AssetDownloadFinished;
        Task DownloadAssetForPlaceholderAsync(string assetName, AssetViewModel assetVM);
        Task DownloadAssetForPlaceholderAsync(string metaDataIdentifier, string assetServiceDownloadPath, string assetCategoryID, string assetName, bool isPaidAsset);
    }
}
