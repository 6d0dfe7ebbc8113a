namespace WPFPropertiesPanel.DynamicCaption
{
    /// <summary>
    /// The dynamic caption section, refreshed on each engine UpdateUI.
    /// </summary>
    public interface IDynamicCaptionViewModel
    {
        void UpdateUI();
    }
}
