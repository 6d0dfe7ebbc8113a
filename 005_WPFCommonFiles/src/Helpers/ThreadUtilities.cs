/*
 * Dispatcher extension. On the dispatcher's own thread it runs the action synchronously at once.
 * From any other thread it queues the action asynchronously, and only then does the priority
 * apply.
 */
using System.Windows.Threading;

#nullable enable
namespace WPFCommonFiles.Helpers
{
    public static class ThreadUtilities
    {
        public static void BeginInvokeIfNecessary(this Dispatcher dispatcher, System.Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (dispatcher.CheckAccess())
            {
                action.Invoke();
            }
            else
            {
                dispatcher.BeginInvoke(priority, action);
            }
        }
    }
}
