namespace WPFCommonFiles.Services
{
    using System;
    using System.Security.Permissions;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    
    /// <summary>
    /// Service for controlling the Dispatcher and raising events on the correct thread.
    /// </summary>
    public class DispatcherService : DispatcherObject, IDispatcherService
    {
        /// <inheritdoc/>
        bool IDispatcherService.CheckAccess()
        {
            // DispatcherObject binds to the dispatcher of the constructing thread, so this is true
            // only there; create the service on the UI thread.
            return CheckAccess();
        }

        /// <inheritdoc/>
        public void Invoke(Action action)
        {
            Dispatcher.Invoke(action);
        }

        /// <inheritdoc/>
        public void Invoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.Invoke(action, priority);
        }

        /// <inheritdoc/>
        public void BeginInvoke(Action action)
        {
            Dispatcher.BeginInvoke(action);
        }

        /// <inheritdoc/>
        public void BeginInvoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.BeginInvoke(action, priority);
        }

        /// <inheritdoc/>
        public void BeginInvokeIfNecessary(Action action, DispatcherPriority priority)
        {
            // On the dispatcher thread the action runs at once, ignoring priority; elsewhere it is
            // queued and this returns before it runs.
            if (base.CheckAccess())
            {
                action();
            }
            else
            {
                BeginInvoke(action, priority);
            }
        }

        /// <inheritdoc/>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // ExitFrame queued at Background ends the frame pushed below only after
            // higher-priority work queued ahead has run.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <inheritdoc/>
        public async Task WaitForApplicationIdleAsync()
        {
            // Completes only after queued work above ApplicationIdle priority has run.
            await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Exit the dispatcher frame and continue execution.
        /// </summary>
        /// <param name="frame">
        /// The dispatcher frame to exit; must be a <see cref="DispatcherFrame"/>; otherwise, an exception will be 
        /// thrown.
        /// </param>
        /// <returns>Always <see langword="null"/>.</returns>
        /// <exception cref="InvalidCastException">If frame is not a <see cref="DispatcherFrame"/>.</exception>
        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
