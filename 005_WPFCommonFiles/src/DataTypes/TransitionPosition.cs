namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Position of the transition within media
    /// </summary>
    public enum TransitionPosition
    {
        /// <summary>
        /// Start is 0 and the default.
        /// </summary>
        Start,
        End,
        Both
    }
}
