/*
 * Connects WPF drag-and-drop events on a timeline element to effect-drop handling. OnAttached
 * subscribes four handlers. DragEnter builds a fresh EffectDropBehaviorLogic from the element's
 * DataContext and the three bound dependencies, and the other handlers reuse that instance. Each
 * handler wraps the event into DragEventData and ignores it when there is no dragging info or the
 * drag is not a file-backed effect drag. Otherwise it forwards the data to the logic, then copies
 * the resulting effects and handled flag back onto the WPF event args.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InteropDependencies.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Logging;
using WPFTimeline.ViewModel.EffectViewModel;

namespace WPFTimeline.Media
{
    /// <summary>
    /// The three dependency properties below must all be non-null when a drag enters, because the
    /// logic constructor throws ArgumentNullException for any null argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EffectDropBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Replaced on every DragEnter, so its drag-validity state lasts only for one
        /// enter-to-leave or enter-to-drop cycle; DragOver, DragLeave and Drop read it through
        /// CanHandleEventArgs and therefore depend on a prior DragEnter.
        /// </summary>
        private EffectDropBehaviorLogic _effectDropBehaviorLogic;

        public static readonly DependencyProperty EffectManagerProperty = DependencyProperty.Register(
            "EffectManager", typeof(IEffectManager), typeof(EffectDropBehavior), new PropertyMetadata(default(IEffectManager)));

        public static readonly DependencyProperty PixelsPerFrameProviderProperty = DependencyProperty.Register(
            "PixelsPerFrameProvider", typeof(IPixelsPerFrameProvider), typeof(EffectDropBehavior), new PropertyMetadata(default(IPixelsPerFrameProvider)));

        public static readonly DependencyProperty EditingAnalyticsEventTrackerProperty = DependencyProperty.Register(
            "EditingAnalyticsEventTracker", typeof(IEditingAnalyticsEventTracker), typeof(EffectDropBehavior), new PropertyMetadata(default(IEditingAnalyticsEventTracker)));

        public IEffectManager EffectManager
        {
            get => (IEffectManager) GetValue(EffectManagerProperty);
            set => SetValue(EffectManagerProperty, value);
        }

        public IEditingAnalyticsEventTracker EditingAnalyticsEventTracker
        {
            get => (IEditingAnalyticsEventTracker) GetValue(EditingAnalyticsEventTrackerProperty);
            set => SetValue(EditingAnalyticsEventTrackerProperty, value);
        }

        public IPixelsPerFrameProvider PixelsPerFrameProvider
        {
            get => (IPixelsPerFrameProvider) GetValue(PixelsPerFrameProviderProperty);
            set => SetValue(PixelsPerFrameProviderProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.DragLeave += DragLeave;
            AssociatedObject.DragEnter += DragEnter;
            AssociatedObject.Drop += Drop;
            AssociatedObject.DragOver += DragOver;
        }

        /// <summary>
        /// Accepts a drag only when it carries a non-empty file path and its source is one the
        /// logic treats as effects; both checks must pass.
        /// </summary>
        private bool CanHandleEventArgs(DragEventData dragEventData)
        {
            if (string.IsNullOrEmpty(dragEventData.DraggingDataInfo.FilePath) || !_effectDropBehaviorLogic.IsValidDragSource(dragEventData.DraggingDataInfo.DragSource))
            {
                return false;
            }

            return true;
        }

        private DragEventData GetDragEventData(DragEventArgs e)
        {
            // The mouse position is taken relative to the associated element, so the logic's frame
            // conversion works in this element's coordinates.
            DragEventData dragEventData =  DragEventData.CreateDragEventData(e, AssociatedObject.GetRelativeMousePosition());
            if (dragEventData?.DraggingDataInfo == null)
            {
                return null;
            }

            return dragEventData;
        }

        protected virtual void DragEnter(object sender, DragEventArgs e)
        {
            // The DataContext must implement IEffectDropTarget; otherwise the as-cast yields null
            // and the constructor throws ArgumentNullException.
            _effectDropBehaviorLogic = new EffectDropBehaviorLogic(AssociatedObject.DataContext as IEffectDropTarget, EffectManager, PixelsPerFrameProvider, EditingAnalyticsEventTracker);
            var dragEventData = GetDragEventData(e);
            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            _effectDropBehaviorLogic.DragEnter(dragEventData);
            // Copies the logic's verdict onto the event, for example None when the target rejects
            // the effect drag, so the cursor reflects it.
            e.Effects = dragEventData.DragDropAction;
        }


        protected virtual void DragOver(object sender, DragEventArgs e)
        {
            var dragEventData = GetDragEventData(e);
            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            _effectDropBehaviorLogic.DragOver(dragEventData);
            e.Effects = dragEventData.DragDropAction;
            // Handled is true only when the logic processed the move; otherwise the routed event
            // keeps travelling.
            e.Handled = dragEventData.Handled;
        }

        protected virtual void DragLeave(object sender, DragEventArgs e)
        {
            var dragEventData = GetDragEventData(e);
            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            _effectDropBehaviorLogic.DragLeave(dragEventData);
        }

        protected virtual void Drop(object sender, DragEventArgs e)
        {
            var dragEventData = GetDragEventData(e);
            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            _effectDropBehaviorLogic.Drop(dragEventData);
            // The logic always marks a drop as handled, so once a drop gets this far it stops
            // routing here.
            e.Handled = dragEventData.Handled;
        }
    }
}
