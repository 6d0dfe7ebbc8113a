namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// What happens to the media when the bridge closes.
    /// </summary>
    public enum BridgeTerminateOption
    {
        Save,
        Discard
    }
}
