namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Click sound choices for cursor effects.
    /// </summary>
    public enum ClickSoundType
    {
        MouseClick,
        LaptopClick,
        // Reserved for the option that may not exist to explicitly set
        // to the "mixed" state
        Unknown
    }
}
