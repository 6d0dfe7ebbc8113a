using InteropDependencies.Animations;
using InteropDependencies.Media;
using System.Windows;
using WPFCommonFiles.Drags;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Adds drag drop logic to the associated DXTCanvasControl
    /// </summary>
    internal class AnimationStartDragDropBehavior : StartDragDropBehavior
    {
        /// <summary>
        /// The <see cref="CannedAnimationType"/>  DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CannedAnimationTypeProperty = DependencyProperty.Register(
                "CannedAnimationType", typeof(CannedAnimationType),
                typeof(AnimationStartDragDropBehavior), new PropertyMetadata(default(CannedAnimationType)));

        /// <summary>
        /// Gets or sets the CannedAnimationType.
        /// </summary>
        public CannedAnimationType CannedAnimationType
        {
            get => (CannedAnimationType)GetValue(CannedAnimationTypeProperty);
            set => SetValue(CannedAnimationTypeProperty, value);
        }

        /// <summary>
        /// Builds a DragData list and starts the drag and drop operation
        /// </summary>
        protected override void MouseDragDrop()
        {
            // The drag flags are set before the drag starts so drop targets can read them while
            // StartDragDrop is running, and they are cleared only after it returns.
            DragState.DragCannedAnimationType = CannedAnimationType;
            DragState.IsAnimationDragging = true;
            DragState.AnimationDropped = false;

            var dragData = DragDataSerializer.Serialize(
                new DragDataInfo { DragSource = DragSource.CannedActionBin, CannedAnimationType = CannedAnimationType }
            );

            // StartDragDrop returns only when the drag ends, with a count of 1 because a canned
            // animation is always a single item.
            var dragDropEffects = StartDragDrop(dragData, 1);

            DragState.DragCannedAnimationType = CannedAnimationType.None;
            // Any effect other than None counts as a drop, so a cancelled drag leaves
            // AnimationDropped false.
            DragState.AnimationDropped = dragDropEffects != DragDropEffects.None;
            DragState.IsAnimationDragging = false;
        }
    }
}
