/*
 * A WPF preview window that also implements IWindow, so code holding only the interface can show,
 * hide, position, close and watch it. Each IWindow member is implemented explicitly and forwards
 * to the matching Window member of this same instance. Those members are therefore reachable only
 * through an IWindow reference, and the class adds no state of its own. GetHwnd exposes the native
 * handle for interop.
 */
#region

using System;
using System.Windows;
using System.Windows.Interop;
using WPFSharedFiles.Wrappers;

#endregion

namespace WPFCamtasia.Preview
{
    /// <summary>
    ///     Interaction logic for PreviewWindow.xaml
    /// </summary>
    public partial class PreviewWindow : Window, IWindow
    {
        public PreviewWindow()
        {
            // This loads the XAML content and must run before any other member touches the
            // window's controls.
            InitializeComponent();
        }

        public IntPtr GetHwnd()
        {
            // WindowInteropHelper reports IntPtr.Zero until the native window has been created,
            // for example before Show or before SourceInitialized fires.
            return new WindowInteropHelper(this).Handle;
        }

        #region IWindow Implementation

        void IWindow.Show()
        {
            Show();
        }

        /// <summary>
        /// This blocks until the window closes and returns its DialogResult.
        /// </summary>
        bool? IWindow.ShowDialog()
        {
            return ShowDialog();
        }

        void IWindow.Hide()
        {
            Hide();
        }

        #region Properties

        WindowState IWindow.WindowState
        {
            get => WindowState;
            set => WindowState = value;
        }

        WindowStartupLocation IWindow.WindowStartupLocation
        {
            get => WindowStartupLocation;
            set => WindowStartupLocation = value;
        }

        double IWindow.Left
        {
            get => Left;
            set => Left = value;
        }

        double IWindow.Top
        {
            get => Top;
            set => Top = value;
        }

        Window IWindow.Owner
        {
            get => Owner;
            set => Owner = value;
        }

        object IWindow.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        System.Windows.Threading.Dispatcher IWindow.Dispatcher => Dispatcher;

        bool IWindow.IsActive => IsActive;

        bool IWindow.IsEnabled
        {
            get => IsEnabled;
            set => IsEnabled = value;
        }

        object IWindow.Content
        {
            get => Content;
            set => Content = value;
        }

        void IWindow.Close()
        {
            Close();
        }

        bool IWindow.Activate()
        {
            return Activate();
        }

        /// <summary>
        /// Handlers can set Cancel on the event arguments to keep the window open.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IWindow.Closing
        {
            add => Closing += value;
            remove => Closing -= value;
        }

        event EventHandler IWindow.Closed
        {
            add => Closed += value;
            remove => Closed -= value;
        }

        /// <summary>
        /// This is the first point at which GetHwnd returns a real handle.
        /// </summary>
        event EventHandler IWindow.SourceInitialized
        {
            add => SourceInitialized += value;
            remove => SourceInitialized -= value;
        }

        event RoutedEventHandler IWindow.Loaded
        {
            add => Loaded += value;
            remove => Loaded -= value;
        }

        event EventHandler IWindow.StateChanged
        {
            add => StateChanged += value;
            remove => StateChanged -= value;
        }

        #endregion

        #endregion
    }
}
