using System.Windows;
using WPFCommonFiles.Drags;
using InteropDependencies.Media;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Starts dragging a transition from the resource list, which can only be dropped on the
    /// storyboard.
    /// </summary>
    class TransitionStartDragDropBehavior : StartDragDropBehavior
    {
        public static readonly DependencyProperty InternalNameProperty =
            DependencyProperty.Register(
                "InternalName",
                typeof(string),
                typeof(TransitionStartDragDropBehavior),
                new PropertyMetadata(string.Empty));

        #region Public Properties

        public string InternalName
        {
            get => (string)GetValue(InternalNameProperty);
            set => SetValue(InternalNameProperty, value);
        }

        #endregion Public Properties

        //Drag and drop Transition to StoryBoard
        protected override void MouseDragDrop()
        {
            // Set flag before start This will help group actions on StoryBoard together
            DragState.IsTransitionDragging = true;
            
            // Serialize info and start the drag/drop
            var dragdropDataInfo = new DragDataInfo()
            {
                DragSource = DragSource.TransitionFromResList,
                TransitionInternalName = InternalName
            };

            // The transition is identified by InternalName in the serialized data. An empty name
            // is passed through unchanged.
            var serializedData = DragDataSerializer.Serialize(dragdropDataInfo);
            StartDragDrop(serializedData, (int)ValidDropTargets.StoryBoard);

            // Clear flag after finish
            DragState.IsTransitionDragging = false;
        }
    }
}
