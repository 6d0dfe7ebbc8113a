/*
 * Hosts the home window and exposes it through IWindow, so callers can drive it without depending
 * on the WPF Window type. The constructor requires a view model and makes it the data context for
 * the XAML bindings. Each IWindow member is implemented explicitly and forwards straight to the
 * matching Window member. Properties, methods and event subscriptions therefore behave exactly as
 * on the underlying window.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Interaction logic for CamtasiaHome.xaml
    /// </summary>
    public partial class CamtasiaHome : Window, IWindow
    {
        public CamtasiaHome(IHomeWindowViewModel camtasiaHomeViewModel)
        {
            InitializeComponent();
            // The view model is set only after InitializeComponent, so the null check still throws
            // after the visual tree has been built.
            DataContext = camtasiaHomeViewModel ?? throw new ArgumentNullException(nameof(camtasiaHomeViewModel));
        }

        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero until the native window exists, so this
        /// returns zero if it is called before the window has been shown or its source initialized.
        /// </summary>
        public IntPtr GetHwnd()
        {
            return new WindowInteropHelper(this).Handle;
        }

        /// <summary>
        /// Calling base makes these explicit implementations forward to Window rather than recurse
        /// into themselves.
        /// </summary>
        void IWindow.Show()
        {
            base.Show();
        }

        bool? IWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        void IWindow.Hide()
        {
            base.Hide();
        }

        void IWindow.Close()
        {
            base.Close();
        }

        bool IWindow.Activate()
        {
            return base.Activate();
        }

        WindowState IWindow.WindowState
        {
            get => base.WindowState;
            set => base.WindowState = value;
        }

        WindowStartupLocation IWindow.WindowStartupLocation
        {
            get => base.WindowStartupLocation;
            set => base.WindowStartupLocation = value;
        }

        Window IWindow.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }

        object IWindow.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }

        /// <summary>
        /// Event accessors pass each handler straight to the window's own event, so removing a
        /// handler through IWindow detaches the same delegate.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IWindow.Closing
        {
            add => base.Closing += value;
            remove => base.Closing -= value;
        }

        event EventHandler IWindow.Closed
        {
            add => base.Closed += value;
            remove => base.Closed -= value;
        }

        event EventHandler IWindow.SourceInitialized
        {
            add => base.SourceInitialized += value;
            remove => base.SourceInitialized -= value;
        }

        event RoutedEventHandler IWindow.Loaded
        {
            add => base.Loaded += value;
            remove => base.Loaded -= value;
        }

        event EventHandler IWindow.StateChanged
        {
            add => base.StateChanged += value;
            remove => base.StateChanged -= value;
        }

        double IWindow.Left
        {
            get => base.Left;
            set => base.Left = value;
        }

        double IWindow.Top
        {
            get => base.Top;
            set => base.Top = value;
        }

        /// <summary>
        /// IsActive is read-only on Window, so only a getter is forwarded.
        /// </summary>
        bool IWindow.IsActive => base.IsActive;

        bool IWindow.IsEnabled
        {
            get => base.IsEnabled;
            set => base.IsEnabled = value;
        }

        System.Windows.Threading.Dispatcher IWindow.Dispatcher => base.Dispatcher;

        object IWindow.Content
        {
            get => base.Content;
            set => base.Content = value;
        }
    }
}
