/*
 * Runs one set's downloads one file at a time, in list order. For each file it announces the file,
 * gets a path, and awaits the download API, forwarding every percentage to the listener.
 * Cancellation reaches the API in two ways, through the token and through the progress callback
 * returning false. Either way the loop ends with OperationCanceledException, and the listener then
 * gets FinishedDownloadSet with the cancelled flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zoom.DataTypes;
using Zoom.ZoomAPI;

namespace Zoom.Import
{
    /// <summary>
    /// Downloads the files of one set in order, telling the listener of each file and its progress.
    /// A file that fails keeps a null FilePath and the job goes on with the next.
    /// </summary>
    public class DownloadJob : IDownloadJob
    {
        private readonly IDownloadListener _downloadListener;
        private readonly IDownloadAPI _downloadAPI;
        private readonly ICreatedFilesAndDirectories _createdFilesAndDirectories;
        /// <summary>
        /// One source per job, so cancelling affects only this job's downloads. It is never reset,
        /// so a cancelled job stays cancelled.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public DownloadJob(DownloadInformationSet downloadInformationSet, IDownloadListener downloadListener,
            IDownloadAPI downloadAPI, ICreatedFilesAndDirectories createdFilesAndDirectories)
        {
            DownloadInformationSet = downloadInformationSet ?? throw new ArgumentNullException(nameof(downloadInformationSet));
            _downloadListener = downloadListener ?? throw new ArgumentNullException(nameof(downloadListener));
            _downloadAPI = downloadAPI ?? throw new ArgumentNullException(nameof(downloadAPI));
            _createdFilesAndDirectories = createdFilesAndDirectories ?? throw new ArgumentNullException(nameof(createdFilesAndDirectories));
        }

        public DownloadInformationSet DownloadInformationSet { get; }

        public async Task DownloadAsync()
        {
            _downloadListener.StartedDownloadSet(DownloadInformationSet);
            var downloads = DownloadInformationSet.DownloadInformations;
            bool cancelled = false;
            try
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    var download = downloads[i];
                    // The index is one-based; for example, the second of three files reports 2 and
                    // 3.
                    _downloadListener.StartedDownloadingFile(download.FileNameNoPath, i + 1, downloads.Count);
                    // A path is requested for each file just before its download starts.
                    string filePath = _createdFilesAndDirectories.CreateUniqueFilePath(download.FileNameNoPath);
                    // The API's return value is stored as the path, so FilePath stays null when
                    // the request fails.
                    download.FilePath = await _downloadAPI.DownloadRecordingAsync(download.DownloadURL, filePath,
                        _cancellationTokenSource.Token, percentage =>
                        {
                            _downloadListener.RecordingDownloadFileProgress(download.FileId, percentage);
                            // Returning false makes the download API stop. A Cancel between chunks
                            // is noticed at the next progress call or token check.
                            return !_cancellationTokenSource.IsCancellationRequested;
                        });
                }
            }
            catch (OperationCanceledException)
            {
                cancelled = true;
                _downloadListener.DownloadCancelled();
            }
            // This line is not reached when any other exception leaves the loop, so in that case
            // the listener gets no finish report.
            _downloadListener.FinishedDownloadSet(DownloadInformationSet, cancelled);
        }

        public void Cancel()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
