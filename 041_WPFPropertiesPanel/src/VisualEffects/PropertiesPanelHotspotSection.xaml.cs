/*
 * Hotspot section control; the constructor loads its XAML, and the code-behind adds no further
 * behavior.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelHotspotSection.xaml
    /// </summary>
    public partial class PropertiesPanelHotspotSection : UserControl
    {
        public PropertiesPanelHotspotSection()
        {
            InitializeComponent();
        }
    }
}
