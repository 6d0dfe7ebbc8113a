/*
 * Extension that runs an action at once when called on the dispatcher's thread, and otherwise
 * queues it at Normal priority without waiting.
 */
using System.Windows.Threading;
using System;
using System.Runtime.CompilerServices;

namespace WPFTimeline
{
    public static class ThreadUtilities
    {
        public static void BeginInvokeIfNecessary(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }
    }
}
