using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCamtasia.Canvas;
using WPFCamtasia.ViewModel;
using WPFSharedFiles;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Attached Win32CanvasControl behavior that instantiates Win32 Canvas and
    /// injects it into the WPF Border element.
    /// </summary>
    public class AttachWin32CanvasBehavior : Behavior<Border>, IDisposable
    {
        /// <summary>
        /// Attached border element.
        /// </summary>
        private Border _attachedElement;

        /// <summary>
        /// Win32 Canvas hwnd.
        /// </summary>
        private IntPtr _hwndCanvas;

        /// <summary>
        /// Win32 host object for the canvas (child window in win32).
        /// Hosts an instance of <see cref="Canvas"/>.
        /// </summary>
        private Win32WndHost _canvasHostObject;

        /// <summary>
        /// Hosted window dependency property.
        /// </summary>
        public static readonly DependencyProperty FromMainWindowProperty = DependencyProperty.Register(
                "FromMainWindow", 
                typeof(bool), 
                typeof(AttachWin32CanvasBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets dependency property FromMainWindow.
        /// </summary>
        public bool FromMainWindow
        {
            get => (bool)GetValue(FromMainWindowProperty);
            set => SetValue(FromMainWindowProperty, value);
        }

        /// <summary>
        /// Window View-Model
        /// </summary>
        private IMainWindowViewModel MainWindowVM => AssociatedObject.DataContext as IMainWindowViewModel;

        /// <summary>
        /// Canvas View-Model
        /// </summary>
        private CanvasViewModel CanvasVM => MainWindowVM.CanvasVM;

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _canvasHostObject?.Dispose();
            }
        }

        /// <summary>
        /// Called when trigger is attached to an element.
        /// Attached element is the Canvas's Border Element.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // The native host is built on Loaded because ActualWidth and ActualHeight are only set
            // after layout; before that they can be 0.
            _attachedElement.Loaded += CreateAndAttachWin32CanvasHost;
            _attachedElement.SizeChanged += AttachedElementSizeChanged;
        }

        /// <summary>
        /// Handles the event when dragging the window to a different DPI monitor resolution.
        /// </summary>
        /// <param name="sender"><see cref="object"/>The event sender.</param>
        /// <param name="e">The event data.</param>
        private void CanvasHostObjectDpiChanged(object sender, DpiChangedEventArgs e)
        {
            // A DPI change is reported on the host, not through SizeChanged, so the size is read
            // again from the border.
            var newWidth = (int)Math.Ceiling(_attachedElement.ActualWidth);
            var newHeight = (int)Math.Ceiling(_attachedElement.ActualHeight);

            ResizeCanvasObject(newWidth, newHeight);
        }

        /// <summary>
        /// Handle type when the size of attached element changes.
        /// </summary>
        /// <param name="sender">std param</param>
        /// <param name="e">std param</param>
        private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Ceiling rounds fractional device-independent sizes up so the native window never
            // falls short, e.g. 640.4 becomes 641.
            var newWidth = (int)Math.Ceiling(e.NewSize.Width);
            var newHeight = (int)Math.Ceiling(e.NewSize.Height);

            ResizeCanvasObject(newWidth, newHeight);
        }

        /// <summary>
        /// Resize the canvas object to the required width and height.
        /// </summary>
        /// <param name="newWidth">The new out width.</param>
        /// <param name="newHeight">The new out height.</param>
        private void ResizeCanvasObject(int newWidth, int newHeight)
        {
            // A resize is ignored until the border is loaded, the main window handle is set and
            // both sizes are positive, because the canvas object only exists after Loaded and a 0
            // size would collapse it.
            if (_attachedElement.IsLoaded &&
                MainWindowVM.MainWindowHwndSet &&
                newWidth > 0 && newHeight > 0)
            {
                CanvasVM.ResizeCanvasObject(newWidth, newHeight);
                // Only the canvas in the main window keeps its host size in step; other instances
                // resize just the canvas object.
                if (FromMainWindow)
                {
                    CanvasVM.SetMainWindowCanvasHostSize(newWidth, newHeight);
                }
            }
        }

        /// <summary>
        /// Create and attach the Win32 canvas host control.
        /// </summary>
        /// <param name="sender">std param</param>
        /// <param name="args">routed event.</param>
        private void CreateAndAttachWin32CanvasHost(object sender, RoutedEventArgs args)
        {
            var width = (int)Math.Ceiling(_attachedElement.ActualWidth);
            var height = (int)Math.Ceiling(_attachedElement.ActualHeight);

            // The host is built at the current layout size, and the canvas object must then be
            // created with the host's hwnd as its parent, so this order must hold.
            _canvasHostObject = new Win32WndHost(width, height);
            _attachedElement.Child = _canvasHostObject;

            CanvasVM.CreateCanvasObject(_canvasHostObject.hwndHost, width, height);
            _hwndCanvas = CanvasVM.GetCanvasObject();
            // The host is told which child hwnd it holds once the canvas object has been created.
            _canvasHostObject.HwndControl = _hwndCanvas;

            if (FromMainWindow)
            {
                CanvasVM.SetMainWindowCanvasHost(_canvasHostObject.hwndHost);
                CanvasVM.SetMainWindowCanvasHostSize(width, height);
            }

            // The DPI handler is attached last, once the host and canvas object both exist for it
            // to resize.
            _canvasHostObject.DpiChanged += CanvasHostObjectDpiChanged;
        }
    }
}
