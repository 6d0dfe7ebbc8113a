/*
 * Clears marker and quiz selections when the attached element, whose DataContext is the timeline
 * view model, gets a mouse press from any button but the right one. Each clear runs only while the
 * editing state signaller reports the matching editing mode, and both can run on the same press.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.EditingState;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class MarkerAndQuizDeselector : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;

        #region Behavior<FrameworkElement> Overrides

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.MouseDown += AttachedElementMouseDown;
        }

        #endregion

        private TimelineViewModel TimelineVM => _attachedElement.DataContext as TimelineViewModel;
        /// <summary>
        /// Dereferences TimelineVM without a check, so it is read only after the mouse handler has
        /// confirmed that TimelineVM is not null.
        /// </summary>
        private IEditingStateSignaller EditingStateSignaller => TimelineVM.EditingStateSignaller;

        #region Mouse Event Handling

        private void AttachedElementMouseDown(object sender, MouseButtonEventArgs e)
        {
            // if the event didn't even happen in the timeline don't bother processing it
            if (TimelineVM == null)
                return;

            // if it's the right mouse button, keep the current selection.
            if (e.ChangedButton == MouseButton.Right)
                return;

            if (EditingStateSignaller.IsMarkerEditing)
            {
                TimelineVM.MarkerManager.ClearMarkerSelection();
            }
            if (EditingStateSignaller.IsQuizEditing)
            {
                TimelineVM.QuizManager.ClearQuizSelection();
            }
        }

        #endregion
    }
}
