namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The reason for requesting a tool mode change. This allows after selecting multiple items in the
    /// Timeline to change the tool mode to selection if the request was not from the user explicitly
    /// clicking to change the timeline tool mode.
    /// </summary>
    public enum ToolModeChangeRequest
    {
        /// <summary>
        /// Used when the tool mode is set as part of establishing a default, not by the user or an
        /// action.
        /// </summary>
        DefaultingState,
        /// <summary>
        /// Only this reason marks a change the user made explicitly.
        /// </summary>
        UserDirectlyChangingToolMode,
        ActionDesiresToolModeChange,
        AutoMatic,
        CreateMedia,
        DuringProjectLaunch,
        ModeToGroup,
        Open,
        UserAction,
        UserClicks,
    }
}
