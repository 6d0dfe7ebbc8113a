/*
 * Code-behind for a Grid-based XAML panel whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Markers
{
    public partial class PropertiesPanelMarkers : Grid
    {
        public PropertiesPanelMarkers()
        {
            InitializeComponent();
        }
    }
}
