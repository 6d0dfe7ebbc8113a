/*
 * Reports horizontal scrollbar dragging to the timeline. Once the ScrollViewer has loaded, it
 * finds the thumb of the horizontal scrollbar. It then sets IsScrollingHorizontally on the
 * TimelineViewModel to true when a drag starts and to false when it completes.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class IsScrollingReportingBehavior : Behavior<ScrollViewer>
    {
        private ScrollViewer? _attachedElement;
        private Thumb? _thumb;

        /// <summary>
        /// Re-casts the ScrollViewer's DataContext on every access instead of keeping a reference.
        /// </summary>
        private TimelineViewModel ViewModel => (TimelineViewModel)_attachedElement.DataContext;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.Loaded += AttachedElement_Loaded;
        }

        private void AttachedElement_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the template lookup and subscription run only on the first
            // Loaded, so a reload doesn't attach the drag handlers twice.
            _attachedElement.Loaded -= AttachedElement_Loaded;
            // Relies on the ScrollViewer template naming its horizontal scrollbar
            // PART_HorizontalScrollBar; the thumb is then the first Thumb inside that scrollbar.
            var scrollBar = _attachedElement.FindChildInVisualTree<ScrollBar>((s) => ((ScrollBar)s).Name == $"PART_HorizontalScrollBar");
            var thumb = scrollBar.FindChildInVisualTree<Thumb>();

            _thumb = thumb;
            _thumb.DragStarted += ThumbDragStarted;
            _thumb.DragCompleted += ThumbDragCompleted;
        }

        private void ThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.IsScrollingHorizontally = true;
            }
        }

        private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.IsScrollingHorizontally = false;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            _thumb.DragStarted -= ThumbDragStarted;
            _thumb.DragCompleted -= ThumbDragCompleted;
        }
    }
}
