/*
 * A full-screen window for the canvas that binds to the main view model and exposes its native
 * handle and Window object through IWindow.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Wrappers;


namespace WPFCamtasia.UI
{
    public partial class FullscreenCanvasWindow : Window, IWindow
    {
        public FullscreenCanvasWindow(IMainWindowViewModel vm)
        {
            // DataContext is assigned before InitializeComponent, so bindings in the XAML are
            // resolved against the view model from the start.
            DataContext = vm;
            InitializeComponent();
        }

        public IntPtr GetHwnd()
        {
            return new WindowInteropHelper(this).Handle;
        }

        public Window GetWindow()
        {
            return this;
        }
    }
}
