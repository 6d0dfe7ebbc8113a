namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The direction of a behavior phase, read from and written to the engine as an int. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum BehaviorDirectionType
    {
        None,
        Unknown,
        Mixed,
        Left,
        Right,
        Top,
        Bottom,
        BottomLeft,
        Out,
        In,
        TopRight,
        Up,
        Down
    }
}
