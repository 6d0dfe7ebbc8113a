using System;
using NeverTranslateNS;
using WPFCommonFiles.AssetService.Data;

namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// Checked inputs for one download request. The id must be a non-empty GUID, the URL non-null
    /// and the directory non-empty; the filename may be empty.
    /// </summary>
    public class AssetDownloadRequestData
    {
        public AssetDownloadRequestData(Guid id, Uri downloadUrl, string downloadDirectory, string requestedFilename, DownloadSource source)
        {
            if (id == Guid.Empty)
            {
                // An empty GUID would collide between requests, so it is rejected the same as a
                // missing value.
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("id cannot be empty GUID"), nameof(id));
            }

            if (string.IsNullOrEmpty(downloadDirectory))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("downloadDirectory cannot be empty or null"), nameof(downloadDirectory));
            }

            Id = id;
            DownloadUrl = downloadUrl ?? throw new ArgumentNullException(nameof(downloadUrl));
            DownloadDirectory = downloadDirectory;
            RequestedFilename = requestedFilename ?? throw new ArgumentNullException(nameof(requestedFilename));
            Source = source;
        }

        // Identifier for this asset service asset
        public Guid Id { get; }
        
        // The full download URI for the asset
        public Uri DownloadUrl { get; }
        
        // The directory the asset data should be downloaded to
        public string DownloadDirectory { get; }

        // The requested filename for the downloaded asset. Cannot be null, but can be empty string if filename is 
        // unknown/unsupplied
        public string RequestedFilename { get; }
        
        // Indicates source of download: preview (play), uploaded to timeline, or import. Default is unknown.
        public DownloadSource Source { get; }
    }
}
