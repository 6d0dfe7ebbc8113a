/*
 * Puts timeline drag-and-drop media replacement behind a feature switch and passes accepted drag
 * events to a ReplaceMediaDropBehaviorLogic built around the element's DataContext.
 * FeatureSwitchAppContext sets the enable flag. DragEnter creates the logic object, and DragOver,
 * DragLeave and Drop reuse it once CanHandleEventArgs confirms the feature is on and the drag type
 * is accepted. Each handler wraps the WPF event in a DragEventData that carries the mouse X
 * position relative to the element. All handlers except DragLeave copy the resulting Handled flag
 * back to the event.
 */
using ObsaDex.ExtensibilityFramework.Camtasia;
using System.Windows;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Features;
using System.Windows.Interactivity;

namespace WPFTimeline.Media
{
    public class ReplaceMediaDropBehavior : Behavior<FrameworkElement>
	{
        private ReplaceMediaDropBehaviorLogic _replaceMediaDropBehaviorLogic;
        /// <summary>
        /// This stays false until a non-null FeatureSwitchAppContext is assigned, and assigning
        /// null later keeps the last value.
        /// </summary>
        private bool _isReplaceMediaEnabled;

        /// <summary>
        /// The change callback runs only when the value changes, so the switch is read once per
        /// assignment, not on each drag.
        /// </summary>
        public static readonly DependencyProperty FeatureSwitchAppContextProperty =
            DependencyProperty.Register(nameof(FeatureSwitchAppContext), typeof(IFeatureSwitchAppContext), typeof(ReplaceMediaDropBehavior), new PropertyMetadata(null, OnFeatureSwitchAppContextChanged));
        
        protected override void OnAttached()
        {
            AssociatedObject.DragEnter += DragEnter;
            AssociatedObject.DragOver += DragOver;
            AssociatedObject.DragLeave += DragLeave;
            AssociatedObject.Drop += Drop;
        }

        public IFeatureSwitchAppContext FeatureSwitchAppContext
        {
            get { return (IFeatureSwitchAppContext) GetValue(FeatureSwitchAppContextProperty); }
            set { SetValue(FeatureSwitchAppContextProperty, value); }
        }

        private static void OnFeatureSwitchAppContextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((ReplaceMediaDropBehavior)sender).OnFeatureSwitchAppContextChanged();
        }
        private void OnFeatureSwitchAppContextChanged()
        {
            if (FeatureSwitchAppContext != null)
            {
                _isReplaceMediaEnabled = FeatureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.ReplaceMediaOnTimeline);
            }
        }

        private bool CanHandleEventArgs(DragEventData dragEventData)
        {
            if (!_isReplaceMediaEnabled)
            {
                return false;
            }
            if (!_replaceMediaDropBehaviorLogic.IsValidDragIdentifier(dragEventData.DragType))
            {
                return false;
            }
            return true;
        }

        protected virtual void DragEnter(object sender, DragEventArgs e)
        {
            if (!_isReplaceMediaEnabled)
            {
                return;
            }
            // While the feature is on, a new logic object is built on every DragEnter from the current DataContext. If the
            // DataContext is not an IReplaceMediaDropTarget, the constructor throws.
            _replaceMediaDropBehaviorLogic = new ReplaceMediaDropBehaviorLogic(AssociatedObject.DataContext as IReplaceMediaDropTarget);
            var dragEventData = new DragEventData(e.Effects, e.Handled, e.Data, AssociatedObject.GetRelativeMousePosition().X);
            // The feature flag is checked before the drag type, and a drag type that is not
            // accepted leaves the event untouched for other handlers.
            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }
            _replaceMediaDropBehaviorLogic.DragEnter(dragEventData);
            // Copying Handled back marks the routed event handled, so outer handlers that do not
            // ask for handled events skip it.
            e.Handled = dragEventData.Handled;
        }

        protected virtual void DragOver(object sender, DragEventArgs e)
        {
            var dragEventData = new DragEventData(e.Effects, e.Handled, e.Data, AssociatedObject.GetRelativeMousePosition().X);
            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }
            _replaceMediaDropBehaviorLogic.DragOver(dragEventData);
            e.Handled = dragEventData.Handled;
        }

        protected virtual void DragLeave(object sender, DragEventArgs e)
        {
            var dragEventData = new DragEventData(e.Effects, e.Handled, e.Data, AssociatedObject.GetRelativeMousePosition().X);
            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }
            // This ends the replacement begun in DragEnter; Drop applies the replacement without
            // calling it.
            _replaceMediaDropBehaviorLogic.DragLeave();
        }

        protected virtual void Drop(object sender, DragEventArgs e)
        {
            var dragEventData = new DragEventData(e.Effects, e.Handled, e.Data, AssociatedObject.GetRelativeMousePosition().X);
            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }
            _replaceMediaDropBehaviorLogic.Drop(dragEventData);
            e.Handled = dragEventData.Handled;
        }
    }
}
