/*
 * Connects drag-and-drop events on the attached element to the animation drop logic. Five
 * collaborators arrive as bindable dependency properties. Each DragEnter builds a new
 * AnimationDropBehaviorLogic from their current values plus the element's DataContext, which must
 * be an IAnimationDropTarget. Every handler first turns the raw event into a DragEventData and
 * gives up when the payload is missing or is not a canned, non-CombinePreset animation. Otherwise
 * it forwards to the logic object and copies the resulting effects or Handled flag back onto the
 * WPF event. DragOver, DragLeave and Drop reuse the logic object created by the most recent
 * DragEnter.
 */
using Microsoft.Xaml.Behaviors;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InteropDependencies.Media;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;

namespace WPFTimeline.Media
{
    [ExcludeFromCodeCoverage]
    public class AnimationDropBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Replaced on every DragEnter. The other three handlers use whichever instance the last
        /// enter created, so its collaborators reflect the property values at the moment the drag
        /// entered.
        /// </summary>
        private AnimationDropBehaviorLogic _animationDropBehaviorLogic;

        /// <summary>
        /// Registered with a null default, like the other four properties. It has to be bound
        /// before a drag enters, because the logic constructor rejects null collaborators.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProviderProperty =
            DependencyProperty.Register("PixelsPerFrameProvider", typeof(IPixelsPerFrameProvider),
                typeof( AnimationDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty SnaplineManagerProperty =
            DependencyProperty.Register("SnaplineManager", typeof(ISnaplineManager),
                typeof(AnimationDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty MediaDraggerProperty =
            DependencyProperty.Register("MediaDragger", typeof(IMediaDragger),
                typeof(AnimationDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty EditingAnalyticsEventTrackerProperty =
            DependencyProperty.Register("EditingAnalyticsEventTracker", typeof(IEditingAnalyticsEventTracker),
                typeof(AnimationDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty KeyframeModifierProperty =
            DependencyProperty.Register("KeyframeModifier", typeof(IKeyframeModifier),
                typeof(AnimationDropBehavior), new PropertyMetadata(null));

        public IPixelsPerFrameProvider PixelsPerFrameProvider
        {
            get => (IPixelsPerFrameProvider)GetValue(PixelsPerFrameProviderProperty);
            set => SetValue(PixelsPerFrameProviderProperty, value);
        }

        public ISnaplineManager SnaplineManager
        {
            get => (ISnaplineManager)GetValue(SnaplineManagerProperty);
            set => SetValue(SnaplineManagerProperty, value);
        }

        public IMediaDragger MediaDragger
        {
            get => (IMediaDragger)GetValue(MediaDraggerProperty);
            set => SetValue(MediaDraggerProperty, value);
        }

        public IEditingAnalyticsEventTracker EditingAnalyticsEventTracker
        {
            get => (IEditingAnalyticsEventTracker)GetValue(EditingAnalyticsEventTrackerProperty);
            set => SetValue(EditingAnalyticsEventTrackerProperty, value);
        }

        public IKeyframeModifier KeyframeModifier
        {
            get => (IKeyframeModifier)GetValue(KeyframeModifierProperty);
            set => SetValue(KeyframeModifierProperty, value);
        }

        /// <summary>
        /// Subscribes the four drag handlers so that drops onto the element reach the logic.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.DragLeave += DragLeave;
            AssociatedObject.DragEnter += DragEnter;
            AssociatedObject.Drop += Drop;
            AssociatedObject.DragOver += DragOver;
        }

        /// <summary>
        /// Accepts only canned-source drags that are not CombinePreset. IsValidDragSource is called
        /// on the current logic instance, so this relies on DragEnter having created it.
        /// </summary>
        private bool CanHandleEventArgs(DragEventData dragEventData)
        {
            var draggingDataInfo = dragEventData.DraggingDataInfo;

            return draggingDataInfo.CannedAnimationType != InteropDependencies.Animations.CannedAnimationType.CombinePreset
                   && _animationDropBehaviorLogic.IsValidDragSource(draggingDataInfo.DragSource);
        }

        private DragEventData GetDragEventData(DragEventArgs e)
        {
            // The mouse position is taken relative to the associated element; its X is later
            // converted to time within the target media.
            DragEventData data = DragEventData.CreateDragEventData(e, AssociatedObject.GetRelativeMousePosition());

            // Null when there was no string payload or when the payload produced no DragDataInfo;
            // either way the event is ignored.
            if (data?.DraggingDataInfo == null)
            {
                return null;
            }

            return data;
        }

        //if you drag here the preview object needs to appear, as does the cursor changing
        protected virtual void DragEnter(object sender, DragEventArgs e)
        {
            // Built fresh on each enter so that later handlers see the current dependency-property
            // values and DataContext. The constructor throws if the DataContext is not an
            // IAnimationDropTarget or if any bound property is still null.
            _animationDropBehaviorLogic = new AnimationDropBehaviorLogic
            (
                AssociatedObject.DataContext as IAnimationDropTarget,
                SnaplineManager,
                KeyframeModifier,
                MediaDragger,
                PixelsPerFrameProvider,
                EditingAnalyticsEventTracker
            );

            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // Adds the preview animation at the mouse time and prepares animation snapping, unless
            // the type is Custom.
            _animationDropBehaviorLogic.DragEnter(dragEventData);

            // Writes back the effect carried by the event data, which was seeded from the incoming
            // event's Effects.
            e.Effects = dragEventData.DragDropAction;
        }

        //if you drag here, you need to update the preview object
        protected virtual void DragOver(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // Moves the preview, possibly snapping it, and sets Handled on the event data.
            _animationDropBehaviorLogic.DragOver(dragEventData);

            e.Effects = dragEventData.DragDropAction;
            // Handled is true after any DragOver the logic processed, Custom types included.
            // Routed handlers further up that don't ask for handled events then skip it.
            e.Handled = dragEventData.Handled;
        }

        //if you drag here the preview object needs to disappear, as does the cursor
        protected virtual void DragLeave(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // Removes preview animations and ends snapping for non-Custom types; nothing is
            // written back to the event.
            _animationDropBehaviorLogic.DragLeave(dragEventData);
        }

        protected virtual void Drop(object sender, DragEventArgs e)
        {
            DragEventData dragEventData = GetDragEventData(e);

            if (dragEventData == null)
            {
                return;
            }

            if (!CanHandleEventArgs(dragEventData))
            {
                return;
            }

            // Commits the drop, or applies a smart-focus drop for Custom types, then records
            // analytics.
            _animationDropBehaviorLogic.Drop(dragEventData);

            // The logic marks every processed drop as handled.
            e.Handled = dragEventData.Handled;
        }
    }
}
