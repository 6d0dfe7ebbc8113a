namespace InteropDependencies.Bridge
{
    /// <summary>
    /// The canvas shape a bridge layout or look is made for; <see cref="RecordingSize"/> is the default.
    /// </summary>
    public enum BridgeSize
    {
        RecordingSize = 0,
        Horizontal,
        Vertical,
        Square,
        Normal,
        Large,
        PortraitLarge,
        SquareLarge,
        Full,
        PiP
    }
}
