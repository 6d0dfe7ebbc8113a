/*
 * Starts a drag of a callout from an element whose DataContext is a CalloutViewModel. The callout
 * type, theme id and FilePath are packed into a serialized DragDataInfo. Around the drag call,
 * DragState is flagged as dragging, and afterwards it records whether the drag ended in a drop.
 */
using System.Windows;
using InteropDependencies.Media;
using WPFCamtasia.ToolPanel.Annotations;
using WPFCommonFiles;
using WPFCommonFiles.Drags;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class CalloutStartDragDropBehavior : StartDragDropBehavior
    {
        public static readonly DependencyProperty FilePathProperty =
            DependencyProperty.Register("FilePath", typeof(string), typeof(CalloutStartDragDropBehavior), new PropertyMetadata(string.Empty));

        public string FilePath
        {
            get => (string)GetValue(FilePathProperty);
            set => SetValue(FilePathProperty, value);
        }

        protected virtual CalloutViewModel CalloutVM => AssociatedObject.DataContext as CalloutViewModel;

        protected override void MouseDragDrop()
        {
            // Elements bound to anything other than a callout view model start no drag and leave
            // DragState untouched.
            if (CalloutVM == null) return;

            DragState.IsCalloutDragging = true;
            // Reset before each drag so a drop from an earlier drag is not reported again.
            DragState.CalloutDropped = false;
            string dragData = DragDataSerializer.Serialize(
                new DragDataInfo()
                {
                    DragSource = DragSource.Callout,
                    CalloutType = CalloutVM.Type,
                    ThemeId = CalloutVM.Theme.Id,
                    FilePath = FilePath,
                });
            DragDropEffects dragDropEffects = StartDragDrop(dragData, 1);

            // Any effect other than None counts as dropped. For example, Copy or Move sets
            // CalloutDropped to true.
            DragState.CalloutDropped = dragDropEffects != DragDropEffects.None;
            DragState.IsCalloutDragging = false;
        }
    }
}
