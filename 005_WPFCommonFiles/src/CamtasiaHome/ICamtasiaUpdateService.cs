/*
 * Update contract: check for an update asynchronously, start a download that reports integer
 * progress, then queue or cancel a DownloadResult for exit, with outcomes raised through two
 * events.
 */
using System;
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.CamtasiaHome
{
    public interface ICamtasiaUpdateService
    {
        Task<UpdateResponse> CheckForUpdatesAsync();
        void StartDownload(UpdateResponse updateResponse, IProgress<int> progress);
        void QueueUpdateOnExit(DownloadResult downloadResult);
        void CancelUpdateOnExit();
        event EventHandler<DownloadCompletedArgs> DownloadCompleted;
        event EventHandler<DownloadErrorArgs> DownloadError;
    }
}
