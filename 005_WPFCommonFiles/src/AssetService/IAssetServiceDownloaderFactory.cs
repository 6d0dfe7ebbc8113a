/*
 * Declares a factory for downloaders: one built from an asset request, and one for thumbnails that
 * takes an optional etag and last-modified time. It also matches protocol schemes and resolves a
 * protocol or download path to a URL asynchronously, and either lookup may yield null.
 */
using System;
using Downloads;
using Downloads.Protocol;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading.Tasks;
using NeverTranslateNS;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Protocol;
using WPFCommonFiles.Storage;
using WPFSharedFiles;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.AssetService
{
    public interface IAssetServiceDownloaderFactory
    {
        IDownloader CreateDownloader(AssetDownloadRequestData downloadRequestData);
        IDownloader CreateThumbnailDownloader(Uri thumbnailUri, string? etag, DateTime? lastModified);
        bool IsProtocolSchemeMatching(string protocol);
        Task<Uri?> GetUrlFromProtocolAsync(string protocol);
        Task<Uri?> GetUrlFromDownloadPathAsync(string downloadPath);
    }
}
