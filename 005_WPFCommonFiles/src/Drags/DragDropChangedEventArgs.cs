/*
 * Base event data telling whether a drag is in progress, has been dropped, or is replacing media.
 */
using System;

namespace WPFCommonFiles.Drags;

public class DragDropChangedEventArgs(bool isDragging, bool isDropped, bool isReplacingMedia) : EventArgs
{
    public bool IsDragging { get; set; } = isDragging;

    public bool IsDropped { get; set; } = isDropped;

    public bool IsReplacingMedia { get; set; } = isReplacingMedia;
}
