/*
 * Interface that mirrors the members of a WPF Window: its state, placement, owner, content,
 * lifetime events, and show, hide and close calls. GetHwnd adds access to the native handle.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace WPFSharedFiles.Wrappers
{
    public interface IWindow
    {
        WindowState WindowState { get; set; }
        WindowStartupLocation WindowStartupLocation { get; set; }
        Window Owner { get; set; }
        object DataContext { get; set; }
        Dispatcher Dispatcher { get; }
        object Content { get; set; }
        event CancelEventHandler Closing;
        event EventHandler Closed;
        event EventHandler SourceInitialized;
        event RoutedEventHandler Loaded;
        event EventHandler StateChanged;
        void Show();
        /// <summary>
        /// Returns a nullable bool as Window.ShowDialog does: true, false, or null when no result
        /// was set.
        /// </summary>
        bool? ShowDialog();
        double Left { get; set; }
        double Top { get; set; }
        void Hide();
        void Close();
        bool Activate();
        bool Focus();
        IntPtr GetHwnd();
        bool IsActive { get; }
        bool IsEnabled { get; set; }
    }
}
