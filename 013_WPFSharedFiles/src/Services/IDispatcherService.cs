/*
 * Interface over a WPF Dispatcher. It offers synchronous Invoke, queued BeginInvoke, optional
 * priorities, a thread-access check, a way to pump pending work and an async wait for application
 * idle.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace WPFSharedFiles.Services
{
    public interface IDispatcherService
    {
        void Invoke(Action action);
        void Invoke(Action action, DispatcherPriority priority);
        T Invoke<T>(Func<T> func);
        T Invoke<T>(Func<T> func, DispatcherPriority priority);
        void BeginInvoke(Action action);
        void BeginInvoke(Action action, DispatcherPriority priority);
        void BeginInvokeIfNecessary(Action action, DispatcherPriority priority);
        bool CheckAccess();
        void DoEvents();
        Task WaitForApplicationIdleAsync();
    }
}
