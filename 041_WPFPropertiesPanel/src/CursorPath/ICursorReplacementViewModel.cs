using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Refreshes the cursor image replacement section from UI update arguments.
    /// </summary>
    public interface ICursorReplacementViewModel
    {
        void UpdateUI(UpdateUIEventArgs e);
    }
}
