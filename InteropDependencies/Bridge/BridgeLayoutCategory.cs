namespace InteropDependencies.Bridge
{
    /// <summary>
    /// The group a bridge layout is listed under.
    /// </summary>
    public enum BridgeLayoutCategory
    {
        ScreenFocused,
        CameraFocused,
        ScreenOnly,
        ScreenOnlyVertical,
        CameraOnly,
        CameraOnlyVertical,
        BalancedVertical
    }
}
