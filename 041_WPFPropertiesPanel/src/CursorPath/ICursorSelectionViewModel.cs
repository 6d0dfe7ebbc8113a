/*
 * A cursor selection view model whose only contract is a refresh from UpdateUIEventArgs.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    public interface ICursorSelectionViewModel
    {
        void UpdateUI(UpdateUIEventArgs e);
    }
}
