/*
 * Hosts detached content in its own window, bound to the main window view model. Content is read
 * and written through an inner presenter so the view model can move it in and out. When the native
 * handle is created, minimum sizes are taken from the content, so Content must already be set
 * before the window is first shown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using static WPFCommonFiles.Helpers.DPIHelper;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.DetachableContainer
{
    [ExcludeFromCodeCoverage]
    public partial class DetachedWindow : IWindow
    {
        public DetachedWindow(IMainWindowViewModel mainWindowViewModel)
        {
            DataContext = mainWindowViewModel;
            InitializeComponent();
            SourceInitialized += OnSourceInitialized;
        }

        public object Content
        {
            get { return DetachableContent.Content; } 
            set { DetachableContent.Content = value; }
        }

        public nint GetHwnd() => new WindowInteropHelper(this).Handle;

        private void OnSourceInitialized(object sender, System.EventArgs e)
        {
            var content = Content as FrameworkElement;
            // A nonzero content minimum width fixes the window minimum width at its current actual
            // width.
            if(content.MinWidth != 0)
                MinWidth = ActualWidth;

            // The title bar is added so the content itself keeps its minimum, e.g. 300 plus a
            // 30-high bar gives 330.
            if(content.MinHeight != 0)
            {
                double titleBarHeight = TitleBar.ActualHeight;
                MinHeight = content.MinHeight + titleBarHeight;
            }
        }
    }
}
