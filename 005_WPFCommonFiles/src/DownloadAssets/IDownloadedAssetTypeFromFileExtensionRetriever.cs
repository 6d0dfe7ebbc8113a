/*
 * Maps a file extension string to a DownloadableAssetTypes value.
 */
namespace WPFCommonFiles.DownloadAssets;

public interface IDownloadedAssetTypeFromFileExtensionRetriever
{
    DownloadableAssetTypes GetTypeFromFileExtension(string fileExtension);
}
