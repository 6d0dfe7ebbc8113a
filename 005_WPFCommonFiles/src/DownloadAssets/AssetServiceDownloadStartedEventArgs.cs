using System;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Used to send the Download Started EventArgs. Extends the <see cref="AssetStoreDownloadBaseEventArgs"/> adding the <see cref="WPFCommonFiles.AssetService.DownloadSource"/> as information for the start of a download request.
    /// </summary>
    public class AssetServiceDownloadStartedEventArgs : AssetStoreDownloadBaseEventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="downloadId">The download guid</param>
        /// <param name="downloadFileName">The download file name</param>
        /// <param name="downloadSource">The downloadSource from the <see cref="WPFCommonFiles.AssetService.DownloadSource"/> class</param>
        public AssetServiceDownloadStartedEventArgs(in Guid downloadId, string downloadFileName, AssetService.DownloadSource downloadSource) :
            base(downloadId, downloadFileName)
        {
            // Only the started event carries the source. Later events identify the download by
            // Guid alone, so listeners that need the source must keep it from this event.
            DownloadSource = downloadSource;
        }

        /// <summary>
        /// The download source from the AssetService
        /// </summary>
        public AssetService.DownloadSource DownloadSource { get; }
    }
}
