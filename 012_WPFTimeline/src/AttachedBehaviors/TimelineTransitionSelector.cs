/*
 * Selects a transition when its thumb is right-clicked or double-clicked, going through the
 * transition view model's media manager. A right-click selects only a transition that is not yet
 * selected, and the multi-selection key decides whether the selection is extended. A double-click
 * always selects it and adds it to the current selection.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Input;
using WPFTimeline.Transitions;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineTransitionSelector : Behavior<Thumb>
    {
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            // Registering with handledEventsToo set to true means these handlers still run after
            // the thumb or other handlers mark the events handled.
            _attachedElement.AddHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(AttachedElementMouseRightButtonDown), true);
            _attachedElement.AddHandler(System.Windows.Controls.Control.MouseDoubleClickEvent, new MouseButtonEventHandler(AttachedElementMouseDoubleClick), true);
        }

        private TransitionViewModel TransitionVM => _attachedElement.DataContext as TransitionViewModel;

        #region Event handlers

        private void AttachedElementMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TransitionVM.MediaManager.SetIsTransitionSelected(TransitionVM.TransitionId, true, true);
        }

        private void AttachedElementMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TransitionVM == null)
            {
                return;
            }

            bool isMultiSelectionKeyDown = KeyboardUtil.IsMultipleSelectionKeyDown();

            // An already selected transition leaves the selection unchanged, so a right-click
            // keeps any existing multi-selection.
            if (!TransitionVM.IsSelected)
            {
                TransitionVM.MediaManager.SetIsTransitionSelected(TransitionVM.TransitionId, true, isMultiSelectionKeyDown);
            }
        }

        #endregion
    }
}
