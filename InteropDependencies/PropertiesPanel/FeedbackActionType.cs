namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// What a quiz does after feedback is shown: continue, open a web address, or jump to a time or marker.
    /// </summary>
    public enum FeedbackActionType
    {
        Continue,
        GoToUrl,
        JumpToTime,
        JumpToMarker,
        ContinueContent,
        JumpTimeline,
        JumpMarker
    }
}
