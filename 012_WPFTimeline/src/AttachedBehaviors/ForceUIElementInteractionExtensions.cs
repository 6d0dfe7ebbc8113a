/*
 * Simulates a left mouse press by raising a synthetic MouseLeftButtonDown on the element and
 * capturing the mouse to it. The work is queued at Loaded priority, so it runs after
 * higher-priority queued work such as layout and rendering.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFTimeline.AttachedBehaviors
{
    public static class ForceUIElementInteractionExtensions
    {
        public static void ForceMouseLeftClick(this UIElement element)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, () =>
            {
                var mouseDown = new MouseButtonEventArgs(System.Windows.Input.Mouse.PrimaryDevice, 0, MouseButton.Left)
                {
                    RoutedEvent = UIElement.MouseLeftButtonDownEvent
                };
                element.RaiseEvent(mouseDown);

                Mouse.Capture(element);
            });
        }
    }
}
