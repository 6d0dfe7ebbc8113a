/*
 * Carries a finished import's final status with the download's guid and file name; the mediator's
 * ImportFinished raises it, and the notification handler picks its message from Status.
 */
using Downloads;
using System;

namespace WPFCommonFiles.DownloadAssets
{
    public class AssetStoreDownloadImportFinishedEventArgs : AssetStoreDownloadBaseEventArgs
    {
        public AssetStoreDownloadImportFinishedEventArgs(in Guid downloadId, DownloadStatus status, string fileName) :
            base(downloadId, fileName)
        {
            Status = status;
        }

        /// <summary>
        /// The final status of the import process
        /// </summary>
        public DownloadStatus Status { get; }
    }
}
