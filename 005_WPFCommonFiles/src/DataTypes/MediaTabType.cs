namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The tabs of the properties panel. The panel's selected tab index is cast to and from this
    /// type, so the tab order in the view follows these values.
    /// </summary>
    public enum MediaTabType
    {
        QuickProperties,
        Placeholder,
        CalloutsText,
        Annotations,
        VisualEffects,
        CursorAndPath,
        AudioEffects,
        Behaviors,
        Rev,
        Editor,
        Cursor,
        Text,
        ImageVideoColorQuick,
        Picker,
        /// <summary>
        /// No tab chosen: the panel picks one from the selection.
        /// </summary>
        Default
    }
}
