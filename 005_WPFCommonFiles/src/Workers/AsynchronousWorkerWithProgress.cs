/*
 * Runs queued asynchronous work items inside a progress dialog and reports the outcome through
 * events. Callers queue items with AddWork, pass Progress and CancellationToken into their work,
 * then await DoWorkAsync once. The dialog receives the shared cancellation source and the item
 * list, and its result or any exception is mapped to exactly one of WorkSucceeded, WorkCanceled or
 * WorkFailed. After the run ends, the completion flag makes the progress callback drop any late
 * updates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SharedManagedTypes.Zip;
using WPFCommonFiles.Dialogs;

namespace WPFCommonFiles.Workers
{
    public class AsynchronousWorkerWithProgress : IAsynchronousWorker, IDisposable
    {
        /// <summary>
        /// Set in the finally block of DoWorkAsync and read by the progress callback, so any report
        /// arriving after the run ends is dropped.
        /// </summary>
        private bool _workCompleted;

        private readonly ICamtasiaProgressDialog _progressDialog;
        private readonly List<TaskAndDescription> _workItems = new List<TaskAndDescription>();
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public AsynchronousWorkerWithProgress(ICamtasiaProgressDialog progressDialog)
        {
            _progressDialog = progressDialog ?? throw new ArgumentNullException(nameof(progressDialog));

            // Reports are expected as a fraction and scaled by 100 for the dialog, so 0.25 becomes
            // 25.
            Progress = new ProgressReport<double>(i =>
            {
                if (_workCompleted || _cancellationTokenSource.IsCancellationRequested)
                {
                    //If the work is already complete, or we've requested cancellation,
                    //then ignore any outstanding updates from the progress reporter
                    return;
                }

                _progressDialog.SetProgress(i * 100);
            });
        }

        public IProgress<double> Progress { get; }
        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public void AddWork(Func<Task> work, string description)
        {
            // Items are only stored here; nothing runs until DoWorkAsync hands the list to the
            // dialog.
            _workItems.Add(new TaskAndDescription(work, description));
        }

        public event EventHandler WorkSucceeded;
        public event EventHandler<WorkFailedEventArgs> WorkFailed;
        public event EventHandler WorkCanceled;

        public async Task DoWorkAsync(
            string workTitle,
            bool showInTaskBar = false,
            bool showMinimizeButton = false,
            bool showTimeRemaining = false)
        {
            try
            {
                // The same cancellation source is handed to the dialog so that canceling there
                // also flips CancellationToken for the work items and silences further progress
                // updates.
                ProgressDialogResult result = await _progressDialog.DoWorkWithProgressAsync(
                    workTitle,
                    _cancellationTokenSource,
                    _workItems,
                    showInTaskBar,
                    showMinimizeButton,
                    showTimeRemaining);

                if (result == ProgressDialogResult.Success)
                {
                    WorkSucceeded?.Invoke(this, EventArgs.Empty);
                }
                else if (result == ProgressDialogResult.Canceled)
                {
                    WorkCanceled?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    WorkFailed?.Invoke(this, new WorkFailedEventArgs(_progressDialog.WorkException));
                }
            }
            catch (OperationCanceledException)
            {
                WorkCanceled?.Invoke(this, EventArgs.Empty);
            }
            catch (AggregateException ex) when (ex.InnerException is OperationCanceledException)
            {
                WorkCanceled?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                WorkFailed?.Invoke(this, new WorkFailedEventArgs(ex));
            }
            finally
            {
                // Runs on every path, including failures, so progress reports that arrive after
                // the run are ignored.
                _workCompleted = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After disposal, reading CancellationToken throws ObjectDisposedException, so
                // disposal should follow the run.
                _cancellationTokenSource.Dispose();
            }
        }
    }
}
