/*
 * Runs delegates on the WPF dispatcher of the thread that created the service, because
 * DispatcherObject binds each instance to the Dispatcher of its creating thread. Invoke blocks the
 * caller until the delegate finishes, and BeginInvoke queues it and returns at once.
 * BeginInvokeIfNecessary runs the delegate inline when the caller is already on that thread.
 * DoEvents and WaitForApplicationIdleAsync let queued dispatcher work drain before the caller goes
 * on.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace WPFSharedFiles.Services
{
    public class DispatcherService : DispatcherObject, IDispatcherService
    {
        public void Invoke(Action action)
        {
            Dispatcher.Invoke(action);
        }

        public void Invoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.Invoke(action, priority);
        }

        public T Invoke<T>(Func<T> func)
        {
            return Dispatcher.Invoke(func);
        }

        public T Invoke<T>(Func<T> func, DispatcherPriority priority)
        {
            return Dispatcher.Invoke(func, priority);
        }

        public void BeginInvoke(Action action)
        {
            Dispatcher.BeginInvoke(action);
        }

        public void BeginInvoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.BeginInvoke(action, priority);
        }

        public void BeginInvokeIfNecessary(Action action, DispatcherPriority priority)
        {
            if (CheckAccess())
            {
                // The caller is already on the dispatcher thread, so the action runs synchronously
                // and the priority is ignored.
                action();
            }
            else
            {
                BeginInvoke(action, priority);
            }
        }

        bool IDispatcherService.CheckAccess()
        {
            return CheckAccess();
        }

        public void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // ExitFrame runs at Background priority, after queued higher-priority work, and ends
            // the nested loop that PushFrame starts.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        public async Task WaitForApplicationIdleAsync()
        {
            // Completes once work above ApplicationIdle priority has been processed.
            await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.ApplicationIdle);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
