/*
 * Event data the downloader raises for each progress report. It carries the status
 * CurrentlyDownloading and the percentage the download API computed from bytes received against
 * the content length.
 */
using Zoom.DataTypes;

namespace Zoom.EventArgs
{
    /// <summary>
    /// A file's download status and percentage changed.
    /// </summary>
    public class UpdateDownloadEventArgs : System.EventArgs
    {
        public UpdateDownloadEventArgs(string fileId, DownloadStatus downloadStatus, int downloadPercentage)
        {
            FileId = fileId;
            DownloadStatus = downloadStatus;
            DownloadPercentage = downloadPercentage;
        }

        public string FileId { get; }

        public DownloadStatus DownloadStatus { get; }

        public int DownloadPercentage { get; }
    }
}
