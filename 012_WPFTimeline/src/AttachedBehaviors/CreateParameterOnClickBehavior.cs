/*
 * Adds a marker or a quiz where the user releases the left mouse button over the attached element,
 * using the click's horizontal position. OnAttached subscribes the handler. The element's
 * DataContext decides whether the timeline view model or a media view model gets the request, and
 * that model's editing state picks marker or quiz. A bindable IsEnabled flag, true by default, can
 * turn the behavior off.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Creates a new parameter when the user left clicks over the attached visual element.
    /// Marker or Quiz depending on the current editing state.
    /// </summary>
    public class CreateParameterOnClickBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Set in OnAttached. The handler and both view-model properties read DataContext through
        /// it, so they assume attachment has already happened.
        /// </summary>
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.MouseLeftButtonUp += AttachedElementMouseLeftButtonUp;
        }

        /// <summary>
        /// Each read casts the current DataContext again. A DataContext of another type gives null,
        /// and the matching branch in the handler is skipped.
        /// </summary>
        private TimelineViewModel TimelineVM => _attachedElement.DataContext as TimelineViewModel;
        private MediaViewModelBase MediaVM => _attachedElement.DataContext as MediaViewModelBase;

        private void AttachedElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicks are ignored while IsEnabled is false or the element is not visible.
            if (!IsEnabled || !_attachedElement.IsVisible) return;

            // Only X is passed on, as a pixel offset along the element; the managers apply
            // snapping.
            var relativeMousePos = _attachedElement.GetRelativeMousePosition();

            if (TimelineVM != null)
            {
                // Marker editing is checked first, so if both flags were true only a marker would
                // be added.
                if (TimelineVM.IsMarkerEditing)
                {
                    TimelineVM.MarkerManager.AddMarkerToTimelineWithSnapping(relativeMousePos.X);
                }
                else if (TimelineVM.IsQuizEditing)
                {
                    TimelineVM.QuizManager.AddQuizToTimelineWithSnapping(relativeMousePos.X);
                }
            }

            if (MediaVM != null)
            {
                // For media, the state comes from the media's own EditingStateSignaller, and the
                // media view model is passed so the manager knows which media receives the
                // parameter.
                if (MediaVM.EditingStateSignaller.IsMarkerEditing)
                {
                    MediaVM.MarkerManager.AddMarkerToMediaWithSnapping(relativeMousePos.X, MediaVM);
                }
                else if (MediaVM.EditingStateSignaller.IsQuizEditing)
                {
                    MediaVM.QuizManager.AddQuizToMediaWithSnapping(relativeMousePos.X, MediaVM);
                }
            }
        }

        // A string description is needed otherwise the binding will throw an exception
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled", typeof(bool), typeof(CreateParameterOnClickBehavior), new PropertyMetadata(true));

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }
    }
}
