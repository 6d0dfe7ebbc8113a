using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// The control the headers of the panel's sections derive from.
    /// </summary>
    public class BaseSectionHeaderControl : UserControl
    {
    }
}
