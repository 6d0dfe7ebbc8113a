/*
 * Code-behind for the emphasize section control, which does nothing beyond loading its XAML
 * markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelEmphasizeSection : UserControl
    {
        public PropertiesPanelEmphasizeSection()
        {
            InitializeComponent();
        }
    }
}
