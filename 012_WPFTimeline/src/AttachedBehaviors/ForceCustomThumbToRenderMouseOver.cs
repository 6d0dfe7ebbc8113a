/*
 * Mirrors mouse hover from the attached thumb onto a second thumb. Entering the attached thumb
 * sets ForcerMouseOverRender on the target to true, and leaving sets it to false. This lets the
 * target show its mouse-over state while the pointer is over a different element.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Input;
using WPFTimeline.CustomControls;

namespace WPFTimeline.AttachedBehaviors
{
    public class ForceCustomThumbToRenderMouseOver : Behavior<ForcibleMouseOverRenderThumb>
    {
        private FrameworkElement? _attachedElement;

        /// <summary>
        /// Defaults to null, and while it is null both mouse handlers return without doing
        /// anything.
        /// </summary>
        public static readonly DependencyProperty TargetForcibleMouseOverRenderThumbProperty =
            DependencyProperty.Register(
                "TargetForcibleMouseOverRenderThumb",
                typeof(ForcibleMouseOverRenderThumb),
                typeof(ForceCustomThumbToRenderMouseOver),
                new PropertyMetadata(null)
            );

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _attachedElement.MouseEnter += AttachedElementMouseEnter;
            _attachedElement.MouseLeave += AttachedElementMouseLeave;
        }

        public ForcibleMouseOverRenderThumb? TargetForcibleMouseOverRenderThumb
        {
            get
            {
                return (ForcibleMouseOverRenderThumb?)GetValue(TargetForcibleMouseOverRenderThumbProperty);
            }
            set
            {
                SetValue(TargetForcibleMouseOverRenderThumbProperty, value);
            }
        }

        private void AttachedElementMouseEnter(object? sender, MouseEventArgs e)
        {
            if (TargetForcibleMouseOverRenderThumb is null)
            {
                return;
            }
            TargetForcibleMouseOverRenderThumb.ForcerMouseOverRender = true;
        }

        /// <summary>
        /// The target is read again at leave time. If it was reassigned during the hover, the new
        /// target is cleared and the old one keeps its forced state.
        /// </summary>
        private void AttachedElementMouseLeave(object? sender, MouseEventArgs e)
        {
            if (TargetForcibleMouseOverRenderThumb is null)
            {
                return;
            }
            TargetForcibleMouseOverRenderThumb.ForcerMouseOverRender = false;
        }
    }
}
