/*
 * Runs collection and delivery on a worker thread as soon as the view model is built, and
 * publishes progress as bound header and message text. One CancellationTokenSource is shared by
 * the Cancel command, the window's close handler and the worker, which checks it between steps.
 * ProcessRunning keeps the window from closing until the worker has finished or stopped. Cleanup
 * after a cancel happens in BeginUpload once the worker returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SupportTool.Main
{
    /// <summary>
    /// Each state selects a header and message pair in UpdateStatusMessage.
    /// </summary>
    public enum UploadingState
    {
        Preparing,
        Transmitting,
        Success,
        Cancelling,
        Cancelled
    };

    class UploadViewModel : ViewModelBase
    {
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// With the &lt;= test in SendWithRetry this allows two attempts in all.
        /// </summary>
        private const int _maxAnyRetry = 1;
        private ISender _sender;
        private string _progressHeaderText;
        private string _progressMessageText;
        private bool _processRunning;
        private bool _processCancelled;
        private readonly IManager _manager;
        private RelayCommand _cancelCommand;
        private RelayCommand<CancelEventArgs> _windowClosing;

        public string ProgressHeaderText
        {
            get => _progressHeaderText;
            set => SetProperty(ref _progressHeaderText, value, nameof(ProgressHeaderText));
        }

        public string ProgressMessageText
        {
            get => _progressMessageText;
            set => SetProperty(ref _progressMessageText, value, nameof(ProgressMessageText));
        }

        public bool ProcessRunning
        {
            get => _processRunning;
            set => SetProperty(ref _processRunning, value, nameof(ProcessRunning));
        }

        public bool ProcessCancelled
        {
            get => _processCancelled;
            set => SetProperty(ref _processCancelled, value, nameof(ProcessCancelled));
        }

        public UploadViewModel(IManager manager)
        {
            // Set on the field, without notification, before the run starts, so closing is blocked
            // from the outset.
            _processRunning = true;
            _manager = manager;
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource?.Token.Register(CancelNotification);

            // BeginUpload is async void: the constructor returns at its first await while the
            // steps keep running.
            BeginUpload();
        }

        private static void CancelNotification()
        {
            Console.WriteLine("CancelNotification Triggered, process will cancel.");
        }

        private async void BeginUpload()
        {
            var completionSource = new TaskCompletionSource<object>();

            _cancellationTokenSource?.Token.Register(() => completionSource.TrySetCanceled());

            try
            {
                // Exceptions thrown by any step surface at this await and land in the catch below;
                // a cancel during the run only makes ProcessFiles return early.
                await Task.Run(ProcessFiles, _cancellationTokenSource.Token);

                // ProcessCancelled is set before Cancel is called, so a worker that stopped early
                // is seen here, and its partial workspace and zip are removed.
                if (ProcessCancelled)
                {
                    ProcessRunning = false;
                    _manager.CleanUp();
                    DisposeCancellationToken();
                    UpdateStatusMessage(UploadingState.Cancelled);
                }
            }
            catch (Exception)
            {
                // A failed step stops the run so the window can close.
                DisposeCancellationToken();
                ProcessRunning = false;
            }
        }

        /// <summary>
        /// Steps run in order on a worker thread. A cancel takes effect only between steps, so a
        /// long step such as MSInfo32 runs to the end. An exception in any step ends the task;
        /// BeginUpload then resets ProcessRunning.
        /// </summary>
        private void ProcessFiles()
        {
            var actionList = new List<Action>();
            actionList.Add(() => UpdateStatusMessage(UploadingState.Preparing));
            actionList.Add(_manager.CreateTempWorkspace);
            actionList.Add(_manager.CollectFiles);
            actionList.Add(_manager.ZipWorkspace);
            actionList.Add(SendWithRetry);
            actionList.Add(_manager.CleanUp);
            actionList.Add(() => UpdateStatusMessage(UploadingState.Success));

            foreach (var action in actionList)
            {
                // Checked before each step; returning here leaves ProcessRunning true for
                // BeginUpload to reset.
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    return;
                }

                action();
            }

            // Success leaves ProcessRunning false and ProcessCancelled false, so the next attempt
            // to close the window closes it.
            DisposeCancellationToken();
            ProcessRunning = false;
        }

        public RelayCommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new RelayCommand(() =>
            {
                // Set before Cancel so that BeginUpload finds it true once the worker stops.
                ProcessCancelled = true;
                _cancellationTokenSource?.Cancel();
                UpdateStatusMessage(UploadingState.Cancelling);
            }));

        public RelayCommand<CancelEventArgs> WindowClosing =>
            _windowClosing ?? (_windowClosing = new RelayCommand<CancelEventArgs>((CancelEventArgs e) =>
            {
                // Ensure that the dialog is not closed unless all threads have been shutdown. Then the user
                // will be able to cancel by clicking the X on the window.
                e.Cancel = true;

                if (!ProcessRunning) // If process exited execute the close.
                {
                    e.Cancel = false;
                }
                // Kick off the cancel if the user hit the X on the window.
                else if (!ProcessCancelled)
                {
                    // Only the first close request while running starts a cancel; later ones just
                    // keep the window open.
                    ProcessCancelled = true;
                    _cancellationTokenSource?.Cancel();
                    UpdateStatusMessage(UploadingState.Cancelling);
                }
            }));

        private void SendWithRetry()
        {
            int retryCount = 0;
            SendResult result = SendResult.Fail;

            // Trace: Fail at count 0 sends and count becomes 1; a second Fail sends again, count
            // becomes 2, and the loop stops. A new sender on each attempt resets the status to its
            // saving text. Manager.SendFiles returns Fail without calling the sender when the zip
            // is missing.
            while (result == SendResult.Fail && retryCount <= _maxAnyRetry)
            {
                _sender = new SendToDesktop();
                UpdateStatusMessage(UploadingState.Transmitting);
                result = _manager.SendFiles(_sender);
                retryCount++;
            }
        }

        private void UpdateStatusMessage(UploadingState state)
        {
            switch (state)
            {
                case UploadingState.Preparing:
                    ProgressHeaderText = Resources.PreparingHeader;
                    ProgressMessageText = Resources.PreparingMessage;
                    break;
                case UploadingState.Transmitting:
                case UploadingState.Success:
                    // Both states show the sender's current text: the saving text before its move,
                    // the saved text after.
                    ProgressHeaderText = _sender?.StatusHeader;
                    ProgressMessageText = _sender?.StatusMessage;
                    break;
                case UploadingState.Cancelling:
                    ProgressHeaderText = Resources.CancellingHeader;
                    ProgressMessageText = Resources.CancellingMessage;
                    break;
                case UploadingState.Cancelled:
                    ProgressHeaderText = Resources.CancelledHeader;
                    ProgressMessageText = Resources.CancelledMessage;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        private void DisposeCancellationToken()
        {
            // Nulled so that the ?. calls elsewhere skip a disposed source.
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }
    }
}
