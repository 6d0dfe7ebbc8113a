namespace WPFCommonFiles.DataTypes
{
    public enum TransitionType
    {
        /// <summary>
        /// Spanning is 0 and the default.
        /// </summary>
        Spanning,
        LeftEdge,
        RightEdge,
        Fake      // used for transitions some of whose clips are missing when a project is being opened in Expert
    }

}
