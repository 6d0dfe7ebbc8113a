/*
 * Zooms the timeline with Ctrl plus the mouse wheel by adjusting pixels per frame on the element's
 * timeline view model.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors;

public class ScrollWheelZoomBehavior : Behavior<FrameworkElement>
{
    private FrameworkElement _attachedElement;

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        // The true argument subscribes even to wheel events already handled by inner controls such
        // as a ScrollViewer.
        _attachedElement.AddHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(AttachedElementMouseWheel), true);
    }
    protected override void OnDetaching()
    {
        _attachedElement.RemoveHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(AttachedElementMouseWheel));
    }

    private ITimelineViewModel ViewModel => (ITimelineViewModel)_attachedElement.DataContext;

    private void AttachedElementMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (ViewModel == null)
        {
            return;
        }
        if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
        {
            return;
        }

        // A negative delta zooms out and a positive one zooms in, by a step of 25. Marking the
        // event handled stops it bubbling on to ancestors.
        ViewModel.TimelineZoomAdjuster.IncrementPixelsPerFrame(e.Delta < 0
                ? TimelineZoomAdjuster.IncrementDirection.Subtract
                : TimelineZoomAdjuster.IncrementDirection.Add, 25);
        e.Handled = true;
    }
}
