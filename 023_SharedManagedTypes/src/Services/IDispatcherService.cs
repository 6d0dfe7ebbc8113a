/*
 * Declares dispatcher operations, using DispatcherPriority from WPF threading, so callers can
 * depend on an interface rather than on a Dispatcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace SharedManagedTypes.Services
{
    public interface IDispatcherService
    {
        void Invoke(Action action);
        void Invoke(Action action, DispatcherPriority priority);
        void BeginInvoke(Action action);
        void DoEvents();
        Task WaitForApplicationIdleAsync();
    }
}
