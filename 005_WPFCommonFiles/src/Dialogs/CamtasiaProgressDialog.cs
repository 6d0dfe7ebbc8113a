/*
 * Runs a list of asynchronous work items behind a modal progress window and reports how the run
 * ended as success, cancel or failure. DoWorkWithProgressAsync builds the window and its view
 * model, starts ExecuteWorkItemsAsync on the thread pool once the window first renders, and blocks
 * in ShowDialog until the window closes. The worker updates step, description and progress for
 * each item and records true or false on the view model's DialogResult. The caller then awaits the
 * worker to classify the outcome; the window and view model are shared between these methods
 * through fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Shell;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs;

public class CamtasiaProgressDialog : ICamtasiaProgressDialog
{
    private ReusableDialog _dialog;
    private ProgressDialogViewModel _progressVM;
    public async Task<ProgressDialogResult> DoWorkWithProgressAsync(string title, CancellationTokenSource cancellationTokenSource, IEnumerable<TaskAndDescription> workTasks, bool showInTaskBar, bool showMinimizeButton, bool showTimeRemaining)
    {
        WorkException = null;
        var dialogResult = ProgressDialogResult.Success;
        CreateProgressDialog(title, string.Empty, showInTaskBar, showMinimizeButton, showTimeRemaining);

        // The sequence is enumerated here for the count and again by the worker.
        _progressVM.MaxStep = workTasks.Count();

        Task executionTask = null;

        // Work starts only once the window is visible; if the window closes before rendering,
        // executionTask stays null and the else-if below reports Canceled.
        _dialog.ContentRendered += (_, __) =>
        {
            executionTask = Task.Run(() => ExecuteWorkItemsAsync(workTasks, cancellationTokenSource.Token));
        };

        var done = ShowDialog();
        // A false result while the worker has not faulted means the window was closed early, so
        // the token is signalled for the worker's next check.
        if (done == false && executionTask?.IsFaulted != true)
        {
            cancellationTokenSource.Cancel();
        }

        if (executionTask != null)
        {
            try
            {
                await executionTask;
            }
            catch (OperationCanceledException)
            {
                dialogResult = ProgressDialogResult.Canceled;
            }
            catch (Exception exception)
            {
                WorkException = exception;
                dialogResult = ProgressDialogResult.Failure;
            }
        }
        else if (done == false)
        {
            dialogResult = ProgressDialogResult.Canceled;
        }

        // Example: the user closes the window, the current item ignores the token and finishes, so
        // the await succeeds, yet the run is still reported as Canceled.
        if (done == false && dialogResult != ProgressDialogResult.Failure)
        {
            dialogResult = ProgressDialogResult.Canceled;
        }

        return dialogResult;
    }

    private async Task ExecuteWorkItemsAsync(IEnumerable<TaskAndDescription> workTasks, CancellationToken cancellationToken = default)
    {
        var currentStep = 1;
        try
        {
            foreach (var workTask in workTasks)
            {
                // Checked only between items; the token is not handed to TaskFunc, so a running
                // item is not interrupted.
                cancellationToken.ThrowIfCancellationRequested();

                SetProgress(0);
                _progressVM.CurrentStep = currentStep;
                _progressVM.Description = workTask.Description;

                await workTask.TaskFunc.Invoke();
                currentStep++;
            }

            // Only set when nothing recorded a result yet, so an earlier outcome is kept.
            if (!_progressVM.DialogResult.HasValue)
            {
                _progressVM.DialogResult = true;
            }
        }
        catch (Exception)
        {
            if (!_progressVM.DialogResult.HasValue)
            {
                _progressVM.DialogResult = false;
            }
            // Rethrown so the awaiting caller maps OperationCanceledException to Canceled and
            // anything else to Failure.
            throw;
        }
    }

    private void CreateProgressDialog(string title, string description, bool showInTaskBar, bool showMinimizeButton, bool showTimeRemaining)
    {
        var progressContent = new ProgressDialogContent(title, description);
        _dialog = new ReusableDialog(progressContent);
        _progressVM = _dialog.DataContext as ProgressDialogViewModel;
        _progressVM.ShowWindowMinimizeButton = showMinimizeButton;
        _progressVM.ShowTimeRemaining = showTimeRemaining;
        _dialog.ShowInTaskbar = showInTaskBar;
        _dialog.Owner = Application.Current.MainWindow;
        _dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        if (_progressVM is null)
        {
            throw new ArgumentNullException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Failed to create progress dialog, datacontext is null"));
        }
    }

    /// <summary>
    /// Takes a percentage: 45 sets Progress to 45 and TaskbarProgress to 0.45.
    /// </summary>
    public void SetProgress(double progressAmount)
    {
        _progressVM.TaskbarState = TaskbarItemProgressState.Normal;
        _progressVM.TaskbarProgress = progressAmount / 100;
        _progressVM.Progress = progressAmount;
    }

    public bool? ShowDialog()
    {
        var result = _dialog.ShowDialog();

        // Cleared after closing, so showing again needs a new window from CreateProgressDialog.
        _dialog = null;

        return result;
    }

    /// <summary>
    /// Reset to null at the start of each run; set only when the worker fails with a
    /// non-cancellation exception.
    /// </summary>
    public Exception WorkException { get; private set; }
}
