/*
 * Code-behind for a WPF UserControl section whose constructor loads its XAML and nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelHotspotSection.xaml
    /// </summary>
    public partial class PropertiesPanelHotspotSection : UserControl
    {
        public PropertiesPanelHotspotSection()
        {
            // Loads the compiled XAML so the declared child elements and handlers exist.
            this.InitializeComponent();
        }
    }
}
