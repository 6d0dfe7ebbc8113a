/*
 * Timeline-wide counterpart of the media ghost behavior. Mouse enter and move show a ghost
 * parameter at the pointer's X, leaving resets it, and a left-button release on a visible element
 * adds a parameter there. No media view model is passed, and an unbound GhostParameterLogic turns
 * every handler into a no-op.
 */
using Microsoft.Xaml.Behaviors;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;

namespace WPFTimeline.Parameters
{
    [ExcludeFromCodeCoverage]
    public class GhostTimelineParameterBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty GhostParameterLogicProperty =
            DependencyProperty.Register("GhostParameterLogic", typeof(ITimelineGhostParameterLogic),
                typeof(GhostTimelineParameterBehavior), new PropertyMetadata(null));

        public ITimelineGhostParameterLogic GhostParameterLogic
        {
            get => (ITimelineGhostParameterLogic)GetValue(GhostParameterLogicProperty);
            set => SetValue(GhostParameterLogicProperty, value);
        }

        protected override void OnAttached()
        {
            // There is no DataContextChanged handler: none of the calls carry the element's
            // DataContext, so rebinding changes nothing here.
            AssociatedObject.MouseEnter += AttachedElementMouseEnter;
            AssociatedObject.MouseMove += AttachedElementMouseMove;
            AssociatedObject.MouseLeave += AttachedElementMouseLeave;
            AssociatedObject.MouseLeftButtonUp += AttachedElementMouseLeftButtonUp;
        }

        private void AttachedElementMouseEnter(object sender, MouseEventArgs e)
        {
            ShowGhostParameter();
        }

        private void AttachedElementMouseMove(object sender, MouseEventArgs e)
        {
            ShowGhostParameter();
        }

        private void ShowGhostParameter()
        {
            Point mousePosition = AssociatedObject.GetRelativeMousePosition();

            // Fires on both enter and move, so the ghost follows the pointer along the timeline.
            GhostParameterLogic?.SetGhostParameterState(mousePosition.X);
        }

        private void AttachedElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ignores releases while the element is not visible.
            if (!AssociatedObject.IsVisible)
            {
                return;
            }

            Point mousePosition = AssociatedObject.GetRelativeMousePosition();

            GhostParameterLogic?.AddParameter(mousePosition.X);
        }

        private void AttachedElementMouseLeave(object sender, MouseEventArgs e)
        {
            // Takes no arguments; the logic clears its own ghost state.
            GhostParameterLogic?.ResetGhostParameterState();
        }
    }
}
