namespace InteropDependencies.Timeline
{
    /// <summary>
    /// What a double click or a jump request moves the playhead to.
    /// </summary>
    public enum MovePlayheadContextType
    {
        Audio,
        Caption,
        CursorChange,
        CursorImage,
        DynamicCaption,
        Effect,
        ExtendFrame,
        Marker,
        Media,
        Nothing,
        PlayheadAndFocusCaptionContext,
        Quiz,
        StillImage,
        Transition,
        VisualAnimation
    }
}
