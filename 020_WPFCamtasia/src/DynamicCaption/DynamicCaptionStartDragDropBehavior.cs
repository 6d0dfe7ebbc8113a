/*
 * Starts a drag of a dynamic caption style from a control whose DataContext is a
 * DynamicCaptionStyleViewModel. The drag data carries the style's model name and is serialized to
 * a string. The shared DragState is marked as dragging while StartDragDrop runs, and afterwards it
 * records whether the drop was accepted.
 */
using InteropDependencies.DynamicCaption;
using InteropDependencies.Media;
using System.Windows;
using WPFCommonFiles.Drags;

namespace WPFCamtasia.DynamicCaption
{
    public class DynamicCaptionStartDragDropBehavior : StartDragDropBehavior
    {
        protected virtual DynamicCaptionStyleViewModel _dynamicCaptionStyleViewModel
        {
            get
            {
                return AssociatedObject.DataContext as DynamicCaptionStyleViewModel;
            }
        }
        
        protected override void MouseDragDrop()
        {
            // A control bound to anything else starts no drag and leaves DragState untouched.
            if (_dynamicCaptionStyleViewModel == null)
            {
                return;
            }
            DragState.IsDynamicCaptionDragging = true;
            // Reset before the drag so that a true value left by an earlier drop is not read as
            // this drag's outcome.
            DragState.IsDynamicCaptionDropped = false;

            var dragDataInfo = new DragDataInfo
            {
                DragSource = DragSource.DynamicCaption,
                DynamicCaptionDragData = new DynamicCaptionDragData() { StyleName = _dynamicCaptionStyleViewModel.ModelName },
            };

            string serializedDragData = DragDataSerializer.Serialize(dragDataInfo);
            var result = StartDragDrop(serializedDragData, 1);
            // Any effect other than None counts as a drop.
            DragState.IsDynamicCaptionDropped = result != DragDropEffects.None;

            DragState.IsDynamicCaptionDragging = false;
        }
    }
}
