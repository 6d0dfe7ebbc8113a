using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonFiles.UI;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Sets focus to the timeline when the mouse down event is bubbled to the timeline or the ContextMenuOpened events is bubbled to the timeline.
    /// This allows keyboard input to be accepted to the timeline after a media is selected or context menu is opened on a media.
    /// Many UI element such as text boxes are excluded as we expect when clicking on these elements to have focus be on them and not on the timeline.
    /// We exclude Text boxes because FocusController is so low level it raises an ExecutionEngineException because of the extensive tree
    /// mutating in applying the template to the controls to make them editable/selectable.
    /// </summary>
    public class FocusTimelineBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;

            // We want to listen for the ContextMenuOpening and not use the PreviewContextMenuOpening event to allow context menus
            // to open on the media and then focus is set to the timeline.
            AssociatedObject.AddHandler(FrameworkElement.ContextMenuOpeningEvent, new ContextMenuEventHandler(OnContextMenuOpened), true);
        }

        /// <summary>
        /// The Preview tunnel reaches the timeline before any child can handle the click, so focus
        /// is taken even when a child marks MouseDown handled.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ShouldSkipSource(e.OriginalSource))
                return;

            SetFocusToTimeline();
        }

        private void OnContextMenuOpened(object sender, ContextMenuEventArgs e)
        {
            if (ShouldSkipSource(e.OriginalSource))
                return;

            SetFocusToTimeline();
        }

        private bool ShouldSkipSource(object? source)
        {
            // Only text inputs are skipped. Every other source, including buttons inside the
            // timeline, pulls focus to the timeline.
            return source is TextBoxBase; // includes RichTextBox
        }

        private void SetFocusToTimeline()
        {
            FocusController.FocusElement(AssociatedObject);
        }
    }
}
