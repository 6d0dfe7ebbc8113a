using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WPFCamtasia.ViewModel;
using WPFSharedFiles;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Attached behavior that instantiates the Win32 zoom pan preview window and
    /// injects it into the WPF Viewbox element.
    /// </summary>
    internal class AttachWin32ZoomPanPreviewWndBehavior : Behavior<Viewbox>, IDisposable
    {
        /// <summary>
        /// Win32 zoom pan preview window hwnd.
        /// </summary>
        private IntPtr _hwndZoomPanPreviewWnd;

        /// <summary>
        /// Win32 host object for the zoom pan preview window (child window in win32).
        /// </summary>
        private Win32WndHost _zoomPanPreviewWndHostObject;

        /// <summary>
        /// Gets the zoom pane preview view-model
        /// </summary>
        ZoomPanTabViewModel ZoomPanTabVM => AssociatedObject.DataContext as ZoomPanTabViewModel;

        /// <summary>
        /// Called when trigger is attached to an element.
        /// Attached element is the ZoomPanPreview Viewbox Element.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnAttachedElementLoaded;

            // These handlers stay attached for the behavior's whole life, while the Loaded handler
            // removes itself after one run.
            AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
            AssociatedObject.SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        public void Dispose() 
        { 
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _zoomPanPreviewWndHostObject?.Dispose();
            }
        }

        /// <summary>
        /// Event handler for attached element Loaded event.
        /// </summary>
        /// <param name="sender">std event handler param</param>
        /// <param name="e">std event handler param</param>
        private void OnAttachedElementLoaded(object sender, RoutedEventArgs e)
        {
            CreateAndAttachWin32ZoomPanPreviewWndHost();
            // Loaded can fire again when the element is re-parented, so the handler is detached to
            // keep the native window from being created twice.
            AssociatedObject.Loaded -= OnAttachedElementLoaded;
        }

        /// <summary>
        /// Handler for create and attach win32 zoom pan preview host.
        /// </summary>
        private void CreateAndAttachWin32ZoomPanPreviewWndHost()
        {
            // The first size is taken from MinWidth and MinHeight rather than the actual size; the
            // real size is applied by a later SizeChanged.
            var width = (int)Math.Ceiling(AssociatedObject.MinWidth);
            var height = (int)Math.Ceiling(AssociatedObject.MinHeight);

            _zoomPanPreviewWndHostObject = new Win32WndHost(width, height);
            AssociatedObject.Child = _zoomPanPreviewWndHostObject;
            ZoomPanTabVM.CreateZoomPanPreviewWndObject(_zoomPanPreviewWndHostObject.hwndHost, width, height);
            _hwndZoomPanPreviewWnd = ZoomPanTabVM.GetZoomPanPreviewWndObject();
            _zoomPanPreviewWndHostObject.HwndControl = _hwndZoomPanPreviewWnd;

            _zoomPanPreviewWndHostObject.DpiChanged += ZoomPanPreviewHostDpiChanged;

            // The window is shown at once only if the element is already visible; later changes
            // are handled in OnIsVisibleChanged.
            if (AssociatedObject.IsVisible)
            {
                ZoomPanTabVM?.ShowZoomWnd();
            }
        }    

        private void ZoomPanPreviewHostDpiChanged(object sender, DpiChangedEventArgs e)
        {
            ResizeZoomPanPreviewWndObject();
        }

        /// <summary>
        ///  Event handler for attached element SizeChanged event.
        /// </summary>
        /// <param name="sender">std event handler param</param>
        /// <param name="e">std event handler param</param>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResizeZoomPanPreviewWndObject();
        }

        /// <summary>
        /// Resize the win32 zoom pan preview window hosted in the WPF Viewbox.
        /// </summary>
        private void ResizeZoomPanPreviewWndObject()
        {
            // Resizing before Loaded is skipped because the host and preview window do not exist
            // yet, and zero sizes are skipped as well.
            if (AssociatedObject.IsLoaded)
            {
                var width = (int)Math.Ceiling(AssociatedObject.ActualWidth);
                var height = (int)Math.Ceiling(AssociatedObject.ActualHeight);

                if (width > 0 && height > 0)
                {
                    ZoomPanTabVM.ResizeZoomPanPreviewWndObject(width, height);
                }
            }
        }

        /// <summary>
        /// Attached to is visible state change.
        /// </summary>
        /// <param name="sender">panel object</param>
        /// <param name="args">event args.</param>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Visibility changes before the preview window is created are ignored; creation shows
            // the window itself if it is visible.
            if (_hwndZoomPanPreviewWnd == IntPtr.Zero)
            {
                return;
            }

            // The new value is captured now because the deferred action runs after later changes
            // may have happened.
            var isVisible = (bool)args.NewValue;

            // Deferred to Background priority so layout has finished and ActualWidth and
            // ActualHeight match the new visibility before the resize and the show or hide.
            AssociatedObject.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                ResizeZoomPanPreviewWndObject();
                if (isVisible)
                {
                    ZoomPanTabVM?.ShowZoomWnd();
                }
                else
                {
                    ZoomPanTabVM?.HideZoomWnd();
                }
            }));
        }
    }
}
