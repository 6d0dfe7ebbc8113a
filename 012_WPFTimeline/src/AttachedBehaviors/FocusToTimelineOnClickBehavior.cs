/*
 * Moves keyboard focus to the attached element on any mouse press inside it, except presses whose
 * source is a MenuItem or a DurationPopup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.AttachedBehaviors
{
    public class FocusToTimelineOnClickBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            // PreviewMouseDown tunnels, so this runs before child elements handle the press.
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is MenuItem) return;
            if (e.Source is DurationPopup) return;
            Keyboard.Focus(AssociatedObject);
        }
    }
}
