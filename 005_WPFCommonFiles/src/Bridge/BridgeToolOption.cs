namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The tool tabs of the bridge; each name is also the registry value that keeps its selection.
    /// </summary>
    public enum BridgeToolOption
    {
        Look,
        Layout,
        Background,
        Effects,
        ScreenEffects,
        CameraEffects,
        Filters
    }
}
