using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Panel for the cursor effects of the selection, refreshed on each engine UpdateUI.
    /// </summary>
    public interface IPropertiesPanelCursorEffectsViewModel
    {
        void UpdateUI(UpdateUIEventArgs e);
    }
}
