namespace WPFCommonFiles.Services
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    /// <summary>
    /// Service for controlling the Dispatcher and raising events on the correct thread.
    /// </summary>
    public interface IDispatcherService
    {
        /// <summary>
        /// Determines whether the calling thread has access to the Dispatcher.
        /// </summary>
        /// <returns>
        /// A value of <see langword="true"/> if the calling thread has access to the Dispatcher; otherwise, 
        /// <see langword="false"/>.
        /// </returns>
        bool CheckAccess();

        /// <summary>
        /// Attempts to execute the specified action on the dispatcher queue.
        /// </summary>
        /// <remarks>
        /// No special invocation mechanism is performed by this method.
        /// </remarks>
        /// <param name="action">The action to execute.</param>
        void Invoke(Action action);

        /// <summary>
        /// Attempts to execute the specified action on the dispatcher queue.
        /// </summary>
        /// <remarks>
        /// No special invocation mechanism is performed by this method.
        /// </remarks>
        /// <param name="action">The action to execute.</param>
        /// <param name="priority">The dispatcher priority.</param>
        void Invoke(Action action, DispatcherPriority priority);

        /// <summary>
        /// Asynchronously executes the specified action.
        /// </summary>
        /// <remarks>
        /// No special invocation mechanism is performed by this method.
        /// </remarks>
        /// <param name="action">The action to execute.</param>
        void BeginInvoke(Action action);

        /// <summary>
        /// Asynchronously executes the specified action.
        /// </summary>
        /// <remarks>
        /// No special invocation mechanism is performed by this method.
        /// </remarks>
        /// <param name="action">The action to execute.</param>
        /// <param name="priority">The dispatcher priority.</param>
        void BeginInvoke(Action action, DispatcherPriority priority);

        /// <summary>
        /// Invokes the specified action on the Dispatcher, if this <see cref="System.Windows.Threading.Dispatcher"/> is
        /// the caller.
        /// </summary>
        /// <remarks>
        /// The method checks the calling thread to determine if it is the expected thread of execution.<para/>
        /// If so, the action is invoked and control is returned to the method.<para/>
        /// Otherwise, <see cref="BeginInvoke(Action, DispatcherPriority)"/> is called.
        /// </remarks>
        /// <param name="action">The action to execute.</param>
        /// <param name="priority">The dispatcher priority.</param>
        void BeginInvokeIfNecessary(Action action, DispatcherPriority priority);

        /// <summary>
        /// Forces the specified Dispatcher to execute all pending operations in the queue.
        /// </summary>
        void DoEvents();

        /// <summary>
        /// Wait for the dispatcher queue to empty.
        /// </summary>
        /// <returns>An awaitable <see cref="Task"/>.</returns>
        Task WaitForApplicationIdleAsync();
    }
}
