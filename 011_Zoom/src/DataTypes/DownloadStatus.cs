/*
 * States of a download, from ready through queued and downloading to finished.
 */
namespace Zoom.DataTypes
{
    public enum DownloadStatus
    {
        ReadyToDownload = 0,
        DownloadQueued = 1,
        CurrentlyDownloading = 2,
        DownloadFinished = 3
    }
}
