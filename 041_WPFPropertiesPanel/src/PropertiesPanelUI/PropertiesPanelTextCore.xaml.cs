/*
 * Code-behind for the core text panel, a Grid subclass whose constructor only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelTextCore.xaml
    /// </summary>
    public partial class PropertiesPanelTextCore : Grid
    {
        public PropertiesPanelTextCore()
        {
            InitializeComponent();
        }
    }
}
