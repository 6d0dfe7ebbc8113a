namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The user's answer to starting over: cancel, or start over after saving or deleting the media.
    /// </summary>
    public enum BridgeStartOverOption
    {
        Cancel,
        StartOverAndSave,
        StartOverAndDelete
    }
}
