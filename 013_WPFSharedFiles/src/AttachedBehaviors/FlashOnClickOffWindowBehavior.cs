/*
 * Fills a shape with one brush while its host window is active and another while it is inactive,
 * driven by Win32 non-client activation messages. OnAttached only subscribes to SourceInitialized,
 * because the window has no HWND before that event. The handler then hooks the window's message
 * procedure through HwndSource. Every WM_NCACTIVATE message passing through the hook sets
 * FlashShape's Fill from its wParam.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

using Microsoft.Xaml.Behaviors;

namespace WPFSharedFiles.AttachedBehaviors
{
    public class FlashOnClickOffWindowBehavior : Behavior<Window>
    {        
        public static readonly DependencyProperty FlashShapeProperty =
            DependencyProperty.Register("FlashShape", typeof(Shape), typeof(FlashOnClickOffWindowBehavior));

        /// <summary>
        /// Both brushes default to black, so unless one is overridden the shape looks the same in
        /// either state.
        /// </summary>
        public static readonly DependencyProperty ActiveBrushProperty =
            DependencyProperty.Register("ActiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty InactiveBrushProperty =
            DependencyProperty.Register("InactiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        protected override void OnAttached()
        {
            base.AssociatedObject.SourceInitialized += OnSourceInitialized;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.SourceInitialized -= OnSourceInitialized;
        }

        public Shape FlashShape
        {
            get { return (Shape)GetValue(FlashShapeProperty); }
            set { SetValue(FlashShapeProperty, value); }
        }

        public SolidColorBrush ActiveBrush
        {
            get { return (SolidColorBrush)GetValue(ActiveBrushProperty); }
            set { SetValue(ActiveBrushProperty, value); }
        }

        public SolidColorBrush InactiveBrush
        {
            get { return (SolidColorBrush)GetValue(InactiveBrushProperty); }
            set { SetValue(InactiveBrushProperty, value); }
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(base.AssociatedObject).Handle;
            // The handle is zero when the window has no native window yet, and then no hook is
            // added.
            if (handle != IntPtr.Zero)
            {
                HwndSource src = HwndSource.FromHwnd(handle);
                src?.AddHook(WndProc);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Win32 sends this message when a window's title bar and frame must be redrawn as
            // active or inactive.
            const int WM_NCACTIVATE = 0x0086;

            if(msg == WM_NCACTIVATE)
            {
                // Nonzero wParam means the frame is to be drawn active; zero means inactive.
                bool isWindowActive = wParam != IntPtr.Zero;
                FlashShape.Fill = isWindowActive ? ActiveBrush : InactiveBrush;
            }

            // Returning zero with handled left false passes the message on, so the window still
            // redraws its own frame.
            return IntPtr.Zero;            
        }
    }
}
