/*
 * Code-behind for the panel named for the no-selection state. Its constructor only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelNoSelection.xaml
    /// </summary>
    public partial class PropertiesPanelNoSelection : UserControl
    {
        public PropertiesPanelNoSelection()
        {
            InitializeComponent();
        }
    }
}
