namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The user's answer when no project could be made from the media.
    /// </summary>
    public enum BridgeFailedCreatingProjectOption
    {
        Delete,
        EditInCamtasia
    }
}
