using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Panel for the visual effects of the selection, refreshed on each engine UpdateUI.
    /// </summary>
    public interface IPropertiesPanelVisualEffectsViewModel
    {
        void UpdateUI(UpdateUIEventArgs e);
    }
}
