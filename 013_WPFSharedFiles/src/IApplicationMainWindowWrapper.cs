/*
 * Wraps the application's main window for state queries and window commands. ThreadSafeWindow and
 * ThreadSafeHwnd take a dispatcher service, so callers on other threads reach the window through
 * it.
 */
using System.Windows;

using WPFSharedFiles.Services;

namespace WPFSharedFiles
{
    public interface IApplicationMainWindowWrapper
    {
        bool IsVisible { get; }
        Window Window { get; set; }
        nint Hwnd { get; }
        Window ThreadSafeWindow(IDispatcherService dispatcher);
        nint ThreadSafeHwnd(IDispatcherService dispatcher);
        bool Activate();
        void Unminimize();
        void Minimize();
        void Focus();
        void Close();
        void Hide();
        void MinimizeAllWindows();
        Window GetWindow<TWindow>() where TWindow: Window;
    }
}
