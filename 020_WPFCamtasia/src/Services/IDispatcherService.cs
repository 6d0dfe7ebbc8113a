using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace WPFCamtasia.Services
{
    /// <summary>
    /// Abstracts the UI dispatcher so thread marshalling can be replaced.
    /// </summary>
    public interface IDispatcherService
    {
        void Invoke(Action action);
        void Invoke(Action action, DispatcherPriority priority);
        void BeginInvoke(Action action);
        
        /// <summary>
        /// Processes all events up to and including Render. Does not process KeyDown, KeyUp, Key, etc. Can be performed when event handling is blocked.
        /// </summary>
        void DoEvents();

        Task WaitForApplicationIdleAsync();
    }
}
