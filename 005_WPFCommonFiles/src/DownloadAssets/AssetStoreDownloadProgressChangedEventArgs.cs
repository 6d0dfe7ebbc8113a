using System;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Both counts default to 0 when the progress data lacks them, so a total of 0 means the size
    /// is unknown.
    /// </summary>
    public class AssetStoreDownloadProgressChangedEventArgs : AssetStoreDownloadBaseEventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="guid">The download guid</param>
        /// <param name="downloadFileName">The download file name</param>
        /// <param name="bytesReceived">The bytes received so far</param>
        /// <param name="totalBytesToBeReceived">The total bytes counter</param>
        public AssetStoreDownloadProgressChangedEventArgs(in Guid guid, string downloadFileName, long bytesReceived, long totalBytesToBeReceived) :
            base(guid, downloadFileName)
        {
            BytesReceived = bytesReceived;
            TotalBytesToBeReceived = totalBytesToBeReceived;
        }

        public long BytesReceived { get; }

        public long TotalBytesToBeReceived { get; }
    }
}
