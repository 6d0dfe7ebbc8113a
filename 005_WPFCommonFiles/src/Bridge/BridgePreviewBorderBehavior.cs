/*
 * Turns a Border into the host for a native Bridge preview. When the Border has loaded, the
 * behavior replaces its child with a Win32 window host of the same size. It asks the
 * BridgeViewModel in the DataContext to create the preview inside that host and then hands the
 * host the resulting canvas handle. Later size and DPI changes resize the preview. Hiding the host
 * destroys it, and Dispose releases the host.
 */
namespace WPFCommonFiles.Bridge
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Xaml.Behaviors;
    using WPFSharedFiles;

    public class BridgePreviewBorderBehavior : Behavior<Border>, IDisposable
    {
        private IntPtr _hwndCanvas;
        private Win32WndHost _canvasHostObject;
        
        /// <summary>
        /// Read from the DataContext on every access rather than cached.
        /// </summary>
        private BridgeViewModel BridgeViewModel => AssociatedObject.DataContext as BridgeViewModel;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _canvasHostObject.Dispose();
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Rounded up so the host is never smaller than the border. Example: an actual width of
            // 640.4 gives 641.
            int width = (int)Math.Ceiling(AssociatedObject.ActualWidth);
            int height = (int)Math.Ceiling(AssociatedObject.ActualHeight);
            _canvasHostObject = new Win32WndHost(width, height);
            AssociatedObject.Child = _canvasHostObject;
            // The order matters. The preview is created in the host's window first, then its
            // canvas handle is read and given to the host, and only after that are the resize and
            // visibility handlers attached.
            BridgeViewModel.CreatePreview(_canvasHostObject.hwndHost, width, height);
            _hwndCanvas = BridgeViewModel.GetPreviewCanvas();
            _canvasHostObject.HwndControl = _hwndCanvas;
            _canvasHostObject.SizeChanged += OnSizeChanged;
            _canvasHostObject.DpiChanged += OnDpiChanged;
            _canvasHostObject.IsVisibleChanged += OnVisibilityChanged;
        }

        /// <summary>
        /// DPI change arguments carry no size, so the border's current actual size is used and
        /// rounded up.
        /// </summary>
        private void OnDpiChanged(object sender, DpiChangedEventArgs e)
        {
            int width = (int)Math.Ceiling(AssociatedObject.ActualWidth);
            int height = (int)Math.Ceiling(AssociatedObject.ActualHeight);
            ResizePreview(width, height);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            int width = (int)Math.Ceiling(e.NewSize.Width);
            int height = (int)Math.Ceiling(e.NewSize.Height);
            ResizePreview(width, height);
        }

        private void ResizePreview(int width, int height)
        {
            // Resizing is skipped until the border is loaded and a canvas handle exists. Zero
            // sizes are skipped too. Example: a border collapsed to 0 height is ignored.
            if (AssociatedObject.IsLoaded && _hwndCanvas != IntPtr.Zero && width > 0 && height > 0)
            {
                this.BridgeViewModel.ResizePreview(width, height);
            }
        }

        private void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only becoming hidden acts; becoming visible again does not recreate the preview
            // here.
            if (!(bool)e.NewValue)
            {
                BridgeViewModel.DestroyPreview();
            }
        }
    }
}
