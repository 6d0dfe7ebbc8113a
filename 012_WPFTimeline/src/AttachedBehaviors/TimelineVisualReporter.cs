/*
 * Once the element loads, hands it to the timeline view model's SnaplineManager as its
 * TimelineVisual, provided the DataContext is a TimelineViewModel with a SnaplineManager.
 */
using System.Windows;
using System.Windows.Interactivity;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineVisualReporter : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // The handler is never removed, so every later Loaded sets TimelineVisual again.
            _attachedElement.Loaded += OnLoaded;
        }

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // grab the view model from the source
            if (_attachedElement.DataContext is TimelineViewModel viewModel && viewModel.SnaplineManager != null)
            {
                viewModel.SnaplineManager.TimelineVisual = _attachedElement;
            }
        }
    }
}
