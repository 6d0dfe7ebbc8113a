using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Dialogs
{
    /// <summary>
    /// Outcome of a progress dialog run; the caller checks WorkException when the result is
    /// Failure.
    /// </summary>
    public enum ProgressDialogResult
    {
        Success,
        Failure,
        Canceled
    }

    /// <summary>
    /// The interface for a dialog that handles progress items
    /// </summary>
    public interface ICamtasiaProgressDialog
    {
        /// <summary>
        /// Holds the exception raised by the work, if any.
        /// </summary>
        Exception WorkException { get; }
        void SetProgress(double progressAmount);
        /// <summary>
        /// Runs the given tasks while showing progress; the token source lets the dialog cancel the
        /// work, which is reported as Canceled.
        /// </summary>
        Task<ProgressDialogResult> DoWorkWithProgressAsync(string title, CancellationTokenSource cancellationTokenSource, IEnumerable<TaskAndDescription> workTasks, bool showInTaskBar, bool showMinimizeButton, bool showTimeRemaining);
    }
}
