/*
 * Code-behind for the border section control; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelBorderSection.xaml
    /// </summary>
    public partial class PropertiesPanelBorderSection : UserControl
    {
        public PropertiesPanelBorderSection()
        {
            InitializeComponent();
        }
    }
}
