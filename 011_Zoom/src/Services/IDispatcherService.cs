using System;

namespace Zoom.Services
{
    /// <summary>
    /// A service that allows actions (represented by delegates) to be run on the UI thread.
    /// </summary>
    /// <remarks>
    /// Accessing the UI thread is not unit testable without such a service.
    /// </remarks>
    public interface IDispatcherService
    {
        /// <summary>
        /// Synchronously executes the provided delegate on the UI thread.
        /// </summary>
        /// <param name="action">The delegate to invoke on the UI thread.</param>
        void Invoke(Action action);
    }
}
