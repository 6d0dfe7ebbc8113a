/*
 * Adds mouse handling to a keyframe Thumb. A right-button press selects the bound object if it is
 * not yet selected, and a double-click moves the playhead of the nearest Timeline ancestor to the
 * object's global frame. Both targets are looked up again on every event, so a handler does
 * nothing while either lookup yields null.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.CursorPath
{
    public class CursorPathKeyframeClickBehavior : Behavior<System.Windows.Controls.Primitives.Thumb>
    {
        private ICursorPathClickableObject _clickableObject => AssociatedObject.DataContext as ICursorPathClickableObject;

        private TimelineViewModel TimelineVM => AssociatedObject
            .FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel;

        protected override void OnAttached()
        {
            AssociatedObject.MouseRightButtonDown += OnRightMouseButtonDown;
            AssociatedObject.MouseDoubleClick += OnMouseDoubleClick;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseRightButtonDown -= OnRightMouseButtonDown;
            AssociatedObject.MouseDoubleClick -= OnMouseDoubleClick;
        }

        private void OnRightMouseButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_clickableObject == null)
            {
                return;
            }

            // An already selected object is left as it is, so right-clicking one member of a
            // multi-selection keeps the rest; otherwise it is selected, passing whether the
            // multi-selection key is held.
            if (!_clickableObject.IsSelected)
            {
                _clickableObject.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
            }
        }

        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (TimelineVM == null)
            {
                return;
            }

            if (_clickableObject == null)
            {
                return;
            }

            TimelineVM.PlayheadViewModel.CurrentFrame = _clickableObject.GlobalKeyframeFrame;
        }
    }
}
