using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Exposes whether hotspot edit mode is on, and accepts UI refreshes through UpdateUIEventArgs.
    /// </summary>
    public interface ICursorEditHotspotViewModel
    {
        bool IsInHotspotEditMode { get; }
        void UpdateUI(UpdateUIEventArgs e);
    }
}
