/*
 * Queues download sets and runs them one after another on a single loop. The first
 * QueueForDownloading call while idle starts DownloadQueuedAsync, and later calls only enqueue.
 * The lock guards the queue, the running flag and the job creation, so a new set cannot slip in
 * while the loop exits. The downloader is itself each job's listener and turns the job's callbacks
 * into the public events. StopAsync clears pending sets, cancels the current one and returns the
 * loop's task so callers can await its end.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zoom.DataTypes;
using Zoom.EventArgs;
using Zoom.Factories;

namespace Zoom.Import
{
    /// <summary>
    /// Downloads the queued sets one at a time, each through a job, and turns the job's reports
    /// into events. The downloads run on the context of the first queueing call, so the events are
    /// raised there (the dialog's UI thread).
    /// </summary>
    public class Downloader : IDownloader, IDownloadListener
    {
        private readonly IDownloadJobFactory _downloadJobFactory;
        private readonly Queue<DownloadInformationSet> _queue = new Queue<DownloadInformationSet>();
        private readonly object _lock = new object();
        private IDownloadJob _currentJob;
        /// <summary>
        /// Starts as a completed task, so StopAsync can be awaited before anything was queued.
        /// </summary>
        private Task _runningTask = Task.CompletedTask;
        /// <summary>
        /// True from the call that starts a loop until that loop finds the queue empty or a job
        /// throws.
        /// </summary>
        private bool _running;

        public Downloader(IDownloadJobFactory downloadJobFactory)
        {
            _downloadJobFactory = downloadJobFactory ?? throw new ArgumentNullException(nameof(downloadJobFactory));
        }

        public event EventHandler<DownloadInformationEventArgs> DownloadingStarted;
        public event EventHandler<UpdateDownloadEventArgs> UpdateFileDownload;
        public event EventHandler<int> DownloadingProgress;
        public event EventHandler<DownloadInformationEventArgs> DownloadingFinished;
        public event EventHandler<System.EventArgs> DownloadingCancelled;

        /// <summary>
        /// True from when a job is created until the loop finds the queue empty or a job throws.
        /// </summary>
        public bool IsDownloading => _currentJob != null;

        public void QueueForDownloading(DownloadInformationSet downloadInformations)
        {
            lock (_lock)
            {
                _queue.Enqueue(downloadInformations);
                // A loop is already running and will take this set from the queue, so no second
                // loop starts.
                if (_running)
                    return;
                _running = true;
            }
            // Started outside the lock. Its synchronous part runs on this thread up to the first
            // pending await, so DownloadingStarted for the first set is raised before this call
            // returns.
            _runningTask = DownloadQueuedAsync();
        }

        public void CancelCurrentDownload()
        {
            // Only the current job is cancelled, and queued sets still run after it.
            _currentJob?.Cancel();
        }

        public Task StopAsync()
        {
            lock (_lock)
                _queue.Clear();
            CancelCurrentDownload();
            // Awaiting this waits for the current job to end, and rethrows if the job threw.
            return _runningTask;
        }

        private async Task DownloadQueuedAsync()
        {
            while (true)
            {
                lock (_lock)
                {
                    // Checked under the same lock that QueueForDownloading takes, so a set queued
                    // at this moment is either dequeued here or starts a new loop.
                    if (_queue.Count == 0)
                    {
                        _currentJob = null;
                        _running = false;
                        return;
                    }
                    // The job reports back to this downloader, which turns those calls into
                    // events.
                    _currentJob = _downloadJobFactory.CreateDownloadJob(_queue.Dequeue(), this);
                }
                try
                {
                    await _currentJob.DownloadAsync();
                }
                catch
                {
                    // A job that threw ends the run; the next queueing starts it again.
                    lock (_lock)
                    {
                        _currentJob = null;
                        _running = false;
                    }
                    throw;
                }
            }
        }

        public void StartedDownloadSet(DownloadInformationSet downloadInformationSet)
        {
            DownloadingStarted?.Invoke(this, new DownloadInformationEventArgs(downloadInformationSet));
        }

        public void FinishedDownloadSet(DownloadInformationSet downloadInformationSet, bool cancelled)
        {
            if (cancelled)
                DownloadingCancelled?.Invoke(this, System.EventArgs.Empty);
            else
                DownloadingFinished?.Invoke(this, new DownloadInformationEventArgs(downloadInformationSet));
        }

        public void RecordingDownloadFileProgress(string fileId, int downloadPercentage)
        {
            UpdateFileDownload?.Invoke(this, new UpdateDownloadEventArgs(fileId, DownloadStatus.CurrentlyDownloading, downloadPercentage));
            // Both events carry the same percentage, which is for the current file and not for the
            // whole set.
            DownloadingProgress?.Invoke(this, downloadPercentage);
        }

        /// <summary>
        /// File-start and cancellation reports raise no events. Cancellation is announced through
        /// FinishedDownloadSet instead.
        /// </summary>
        public void StartedDownloadingFile(string fileNameNoPath, int downloadIndex, int totalDownloadsInSet)
        {
        }

        public void DownloadCancelled()
        {
        }
    }
}
