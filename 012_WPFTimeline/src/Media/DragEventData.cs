/*
 * Carries one WPF drag event's effects, handled flag, decoded payload and element-relative mouse
 * position into the drop logic. The logic may change Handled and DragDropAction, and the caller
 * copies them back to the event.
 */
using System.Windows;
using InteropDependencies.Media;
using WPFCommonFiles.Drags;


namespace WPFTimeline.Media
{
    public class DragEventData
    {
        public DragDropEffects DragDropAction { get; set; }

        public bool Handled { get; set; }

        public DragDataInfo DraggingDataInfo { get; set; }

        public Point RelativeMousePosition { get; set; }

        public static DragEventData CreateDragEventData(DragEventArgs e, Point relativeMousePosition)
        {
            // The payload travels as a serialized string; a drag without text data yields null
            // rather than a partly filled object.
            string serializedString = e.Data.GetData(DataFormats.StringFormat) as string;

            if (string.IsNullOrEmpty(serializedString))
            {
                return null;
            }

            var dataSerializer = new DragDataSerializer();

            // Callers still check DraggingDataInfo for null before using the result.
            DragDataInfo dragDataInfo = dataSerializer.Deserialize(serializedString);

            return new DragEventData(e.Effects, e.Handled, dragDataInfo, relativeMousePosition);
        }

        public DragEventData(DragDropEffects dragDropEffects, bool handled, DragDataInfo draggingDataInfo, Point relativeMousePosition)
        {
            DragDropAction = dragDropEffects;
            Handled = handled;
            DraggingDataInfo = draggingDataInfo;
            RelativeMousePosition = relativeMousePosition;
        }
    }
}
