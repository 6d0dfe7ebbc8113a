/*
 * Collects Func<Task> work items with descriptions and runs them under a titled DoWorkAsync with
 * optional window flags; exposes a Progress sink, a CancellationToken, and succeeded, failed and
 * canceled events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WPFCommonFiles.Workers;

public interface IAsynchronousWorker
{
    Task DoWorkAsync(string workTitle, bool showInTaskBar = false, bool showMinimizeButton = false, bool showTimeRemaining = false);

    void AddWork(Func<Task> work, string description);

    IProgress<double> Progress { get; }

    CancellationToken CancellationToken { get; }

    event EventHandler WorkSucceeded;

    event EventHandler<WorkFailedEventArgs> WorkFailed;

    event EventHandler WorkCanceled;

}
