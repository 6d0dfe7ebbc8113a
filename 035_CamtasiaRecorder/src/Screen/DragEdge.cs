namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Enumeration of dragable edges of a 
    /// </summary>
    public enum DragEdge
    {
        None,
        Left,
        Right,
        Top,
        TopLeft,
        TopRight,
        Bottom,
        BottomLeft,
        BottomRight
    }

}
