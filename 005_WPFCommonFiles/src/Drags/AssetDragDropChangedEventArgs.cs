/*
 * Event data for drag-and-drop state changes that adds whether the dragged asset is a folder.
 */
namespace WPFCommonFiles.Drags;

public class AssetDragDropChangedEventArgs(bool isDragging, bool isDropped, bool isReplacingMedia, bool isFolder) : DragDropChangedEventArgs(isDragging, isDropped, isReplacingMedia)
{
    public bool IsFolder { get; set; } = isFolder;
}
