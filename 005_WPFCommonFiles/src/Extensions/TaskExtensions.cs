using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace WPFCommonFiles.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Keeps the dispatcher pumping messages while waiting, so work the task posts to the UI
        /// thread can still run.
        /// </summary>
        public static void WaitWithPumping(this Task task, in TimeSpan timeout)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            var nestedFrame = new DispatcherFrame();

            // Ending the frame when the task completes or the timeout elapses makes PushFrame return.
            Task.WhenAny(task, Task.Delay(timeout)).ContinueWith(_ => nestedFrame.Continue = false);
            Dispatcher.PushFrame(nestedFrame);

            // PushFrame has already returned, so the task is finished or the timeout has elapsed here.
            // This rethrows its exception as an AggregateException.
            task.Wait(TimeSpan.Zero);
        }
    }
}
