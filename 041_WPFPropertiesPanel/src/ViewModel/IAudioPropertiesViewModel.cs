namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Audio section of the panel; UpdateUI reloads its values from the selected audio media.
    /// </summary>
    public interface IAudioPropertiesViewModel
    {
        void UpdateUI();
    }
}
