/*
 * Turns mouse presses and drags on a Canvas into updates of the DrawingHotspot dependency
 * property, in canvas coordinates. Press captures the mouse and hides the cursor, move tracks only
 * while captured, and release restores the cursor and sets the final point.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorHotspotAttachedBehavior : Behavior<Canvas>
    {
        /// <summary>
        /// Registered with default metadata, so its initial value is the default Point (0,0).
        /// </summary>
        public static readonly DependencyProperty DrawingHotspotProperty = DependencyProperty.Register(nameof(DrawingHotspot), typeof(Point), typeof(CursorHotspotAttachedBehavior));

        public Point DrawingHotspot
        {
            get => (Point)GetValue(DrawingHotspotProperty);
            set => SetValue(DrawingHotspotProperty, value);
        }

        private bool _mouseCaptured;

        protected override void OnAttached()
        {
            AssociatedObject.MouseDown += OnMouseDown;
            AssociatedObject.MouseUp += OnMouseUp;
            AssociatedObject.MouseMove += OnMouseMove;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // If the capture fails, the press is ignored and _mouseCaptured stays false, so moves
            // and the release do nothing.
            if (!AssociatedObject.CaptureMouse()) // Avoid eating multiple button downs, this is out of sync, pass and don't update the value
                return;

            // The system cursor is hidden while dragging.
            AssociatedObject.Cursor = Cursors.None;
            _mouseCaptured = true;
            DrawingHotspot = e.GetPosition(AssociatedObject);
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reset on every release, even one without a capture, so the cursor always returns to
            // the inherited one.
            AssociatedObject.Cursor = null;
            if (!_mouseCaptured)
                return;
            _mouseCaptured = false;
            // The flag is cleared before the capture is released, so any later move is ignored.
            AssociatedObject.ReleaseMouseCapture();
            DrawingHotspot = e.GetPosition(AssociatedObject);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_mouseCaptured)
                return;

            DrawingHotspot = e.GetPosition(AssociatedObject);
        }
    }
}
