/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelCursor : UserControl
    {
        public PropertiesPanelCursor()
        {
            // Builds the control's elements from its XAML markup.
            InitializeComponent();
        }
    }
}
