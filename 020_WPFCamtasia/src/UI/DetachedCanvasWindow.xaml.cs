/*
 * A separate window for the canvas that shares the main view model and exposes its native handle
 * through IWindow.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.UI
{
    public partial class DetachedCanvasWindow : Window, IWindow
    {
        public DetachedCanvasWindow(IMainWindowViewModel vm)
        {
            // Leaving this window asks PopupStaysOpenOnClickBehavior to close its popups, so they
            // do not stay open over other windows.
            Deactivated += OnDeactivated;
            DataContext = vm;
            InitializeComponent();
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            WPFCommonControls.AttachedBehaviors.PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
        }

        public IntPtr GetHwnd()
        {
            // Before the native window exists, this handle is IntPtr.Zero.
            return new WindowInteropHelper(this).Handle;
        }

        public Window GetWindow()
        {
            return this;
        }
    }


}
