/*
 * Handles mouse clicks on a Thumb whose DataContext is an IPathEditClickableObject. A right-button
 * press on an unselected object selects it, adding it to the selection when the multiple-selection
 * key is held. A double-click moves the playhead of the enclosing Timeline to the object's global
 * keyframe frame. Both handlers read the DataContext when the event fires, so they do nothing
 * while it is not a clickable object.
 */
using InteropDependencies.PathEdit;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.PathEdit
{
    public class PathEditKeyframeClickBehavior : Behavior<Thumb>
    {
        private IPathEditClickableObject _clickableObject => AssociatedObject.DataContext as IPathEditClickableObject;
        /// <summary>
        /// Walks up the visual tree on every access and yields null when there is no Timeline
        /// ancestor or its DataContext is not a TimelineViewModel.
        /// </summary>
        private TimelineViewModel TimelineVM => AssociatedObject.FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel;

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

        private void OnRightMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_clickableObject == null)
                return;

            // An object that is already selected is left alone, so right-clicking inside an
            // existing multi-selection keeps that selection.
            if (!_clickableObject.IsSelected)
            {
                bool isMultiple = KeyboardUtil.IsMultipleSelectionKeyDown();
                _clickableObject.SetIsSelected(true, isMultiple);
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (TimelineVM == null)
                return;

            if (_clickableObject == null)
                return;

            TimelineVM.PlayheadViewModel.CurrentFrame = _clickableObject.GlobalKeyframeFrame;
        }
    }
}
