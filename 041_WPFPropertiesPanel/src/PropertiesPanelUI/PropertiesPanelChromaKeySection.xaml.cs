/*
 * Code-behind for a WPF UserControl panel section, adding no behavior beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelChromaKeySection.xaml
    /// </summary>
    public partial class PropertiesPanelChromaKeySection : UserControl
    {
        public PropertiesPanelChromaKeySection()
        {
            // Builds the control from its XAML, so named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
