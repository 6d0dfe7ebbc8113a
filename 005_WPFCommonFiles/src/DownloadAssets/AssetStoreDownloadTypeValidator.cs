/*
 * Accepts a file extension only if the injected retriever maps it to a downloadable asset type
 * other than None. The retriever is required at construction, and an unmapped extension makes
 * Validate return false.
 */
using System;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    public class AssetStoreDownloadTypeValidator : IDownloadTypeValidator
    {
        private readonly IDownloadedAssetTypeFromFileExtensionRetriever _downloadedAssetTypeFromFileExtensionRetriever;

        public AssetStoreDownloadTypeValidator(IDownloadedAssetTypeFromFileExtensionRetriever downloadedAssetTypeFromFileExtensionRetriever)
        {
            _downloadedAssetTypeFromFileExtensionRetriever = downloadedAssetTypeFromFileExtensionRetriever ??
                throw new ArgumentNullException(nameof(downloadedAssetTypeFromFileExtensionRetriever));
        }

        public bool Validate(string fileExtension) =>
            _downloadedAssetTypeFromFileExtensionRetriever.GetTypeFromFileExtension(fileExtension) != DownloadableAssetTypes.None;
    }
}
