using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// The properties panel that the editor's main window hosts beside the canvas. It opens on the
    /// no-selection view; the sections for a selection take its place as they are shown.
    /// </summary>
    public class PropertiesPanel : UserControl
    {
        public PropertiesPanel()
        {
            Content = new PropertiesPanelNoSelection();
        }
    }
}
