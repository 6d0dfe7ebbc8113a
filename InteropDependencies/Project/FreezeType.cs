namespace InteropDependencies.Project
{
    /// <summary>
    /// What the engine freezes the undo history for while a control has the focus; None is the default.
    /// </summary>
    public enum FreezeType
    {
        None,
        BehaviorNameOrEffectParameter,
        DeviceFrames,
        NumericSlider
    }
}
