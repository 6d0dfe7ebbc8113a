/*
 * Keeps a ghost marker or ghost quiz preview following the mouse over the attached element and
 * shows it only while the pointer is inside. Mouse enter and mouse move send the pointer's X
 * offset to the marker or quiz manager of the timeline or media. Enter and leave set
 * IsMouseOverParameterTrackGrid, and its setter pushes that visibility to whichever manager
 * matches the current editing state. When the DataContext moves away from a media view model, that
 * media's ghosts are hidden. The DataContext type, read again on every event, decides which target
 * is updated.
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
    /// Tracks a ghost parameter and updates it's global frame accordingly
    /// when the mouse is in the attached visual element and the visible property
    /// is set to true.
    /// </summary>
    public class UpdateGhostParameterInfoBehavior : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;
        /// <summary>
        /// Last known hover state; it stays false until the first MouseEnter.
        /// </summary>
        private bool _isMouseOverParameterTrackGrid = false;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.MouseEnter += AttachedElementMouseEnter;
            _attachedElement.MouseMove += AttachedElementMouseMove;
            _attachedElement.MouseLeave += AttachedElementMouseLeave;
            // Lets the previous media's ghosts be switched off when the element is rebound to
            // another DataContext.
            _attachedElement.DataContextChanged += AttachedElementDataContextChanged;
        }

        private TimelineViewModel TimelineVM => _attachedElement.DataContext as TimelineViewModel;
        private MediaViewModelBase MediaVM => _attachedElement.DataContext as MediaViewModelBase;

        private bool IsMouseOverParameterTrackGrid
        {
            get { return _isMouseOverParameterTrackGrid; }
            // Every assignment re-applies the flag to the managers, even when the value has not
            // changed.
            set
            {
                _isMouseOverParameterTrackGrid = value;

                // Both managers must exist even though only one is used, so a partly set-up
                // timeline view model gets no update.
                if (TimelineVM != null && TimelineVM.QuizManager != null && TimelineVM.MarkerManager != null)
                {
                    if (TimelineVM.IsMarkerEditing)
                    {
                        TimelineVM.MarkerManager.ShouldShowGhostTimelineMarker = IsMouseOverParameterTrackGrid;
                    }
                    else if (TimelineVM.IsQuizEditing)
                    {
                        TimelineVM.QuizManager.ShouldShowGhostTimelineQuiz = IsMouseOverParameterTrackGrid;
                    }
                }

                if (MediaVM != null && MediaVM.QuizManager != null && MediaVM.MarkerManager != null)
                {
                    // On media the ghost shows only if the media is editable. For example,
                    // hovering over media whose IsNotEditable is true sets the flags to false.
                    var isMouseOverParameterTrackAndGridEditable = !MediaVM.IsNotEditable && IsMouseOverParameterTrackGrid;

                    if (MediaVM.EditingStateSignaller.IsMarkerEditing)
                    {
                        // The chained assignment writes the same value to the manager and to the
                        // media view model, which keeps both in step.
                        MediaVM.MarkerManager.ShouldShowGhostMediaMarker = MediaVM.ShouldShowGhostMarker = isMouseOverParameterTrackAndGridEditable;
                    }
                    else if (MediaVM.EditingStateSignaller.IsQuizEditing)
                    {
                        MediaVM.QuizManager.ShouldShowGhostMediaQuiz = MediaVM.ShouldShowGhostQuiz = isMouseOverParameterTrackAndGridEditable;
                    }
                }
            }
        }

        private void AttachedElementMouseEnter(object sender, MouseEventArgs e)
        {
            var relativeMousePos = _attachedElement.GetRelativeMousePosition();
            // The position is set before visibility is raised, so when the ghost appears it is
            // already at the pointer.
            SetGhostPosition(relativeMousePos);
            IsMouseOverParameterTrackGrid = true;
        }

        /// <summary>
        /// Moving only repositions the ghost; visibility stays as it was set on enter.
        /// </summary>
        private void AttachedElementMouseMove(object sender, MouseEventArgs e)
        {
            var relativeMousePos = _attachedElement.GetRelativeMousePosition();
            SetGhostPosition(relativeMousePos);
        }

        private void SetGhostPosition(Point position)
        {
            // Marker editing is checked before quiz editing, so with both flags true only the
            // marker ghost moves.
            if (TimelineVM != null && TimelineVM.MarkerManager != null && TimelineVM.IsMarkerEditing)
            {
                TimelineVM.MarkerManager.SetGhostTimelineMarkerGlobalTime(position.X);
            }
            else if (TimelineVM != null && TimelineVM.QuizManager != null && TimelineVM.IsQuizEditing)
            {
                TimelineVM.QuizManager.SetGhostTimelineQuizGlobalTime(position.X);
            }

            if (MediaVM != null && MediaVM.MarkerManager != null && MediaVM.EditingStateSignaller.IsMarkerEditing)
            {
                MediaVM.MarkerManager.SetGhostMediaMarkerGlobalTime(position.X, MediaVM);
            }
            else if (MediaVM != null && MediaVM.QuizManager != null && MediaVM.EditingStateSignaller.IsQuizEditing)
            {
                MediaVM.QuizManager.SetGhostMediaQuizGlobalTime(position.X, MediaVM);
            }
        }

        private void AttachedElementMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving hides the ghost through the setter; the position is left as it was.
            IsMouseOverParameterTrackGrid = false;
        }

        private void AttachedElementDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the old value is handled. The new media's flags are set at the next MouseEnter.
            var oldMediaVM = e.OldValue as MediaViewModelBase;
            if (oldMediaVM != null)
            {
                oldMediaVM.MarkerManager.ShouldShowGhostMediaMarker = false;
                oldMediaVM.QuizManager.ShouldShowGhostMediaQuiz = false;
            }
        }
    }

}
