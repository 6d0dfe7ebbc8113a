/*
 * Queues download information sets and reports on them through events: DownloadingProgress carries
 * a bare int and DownloadingCancelled plain EventArgs. Callers can cancel the current download,
 * await StopAsync, and read IsDownloading.
 */
using System;
using System.Threading.Tasks;
using Zoom.DataTypes;
using Zoom.EventArgs;

namespace Zoom.Import
{
    public interface IDownloader
    {
        event EventHandler<DownloadInformationEventArgs> DownloadingStarted;
        event EventHandler<UpdateDownloadEventArgs> UpdateFileDownload;
        event EventHandler<int> DownloadingProgress;
        event EventHandler<DownloadInformationEventArgs> DownloadingFinished;
        event EventHandler<System.EventArgs> DownloadingCancelled;

        void QueueForDownloading(DownloadInformationSet downloadInformations);
        
        void CancelCurrentDownload();

        Task StopAsync();

        bool IsDownloading { get; }
    }
}
