namespace WPFCommonControls
{
    /// <summary>
    /// A compass direction picked in a direction control (drop shadow angle, drag direction). The
    /// eight arrows come in two spellings (UpRight and RightUp ...) because callers use both; each
    /// name is a value of its own.
    /// </summary>
    public enum Direction
    {
        None,
        NoDirection,
        Center,
        HideArrow,
        Up,
        UpRight,
        Right,
        DownRight,
        Down,
        DownLeft,
        Left,
        UpLeft,
        RightUp,
        RightDown,
        LeftDown,
        LeftUp
    }
}
