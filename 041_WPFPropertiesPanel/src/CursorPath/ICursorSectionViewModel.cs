/*
 * A cursor section view model whose only contract is a refresh from UpdateUIEventArgs.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    public interface ICursorSectionViewModel
    {
        void UpdateUI(UpdateUIEventArgs e);
    }
}
