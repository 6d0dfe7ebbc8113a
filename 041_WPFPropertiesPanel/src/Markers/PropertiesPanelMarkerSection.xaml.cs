/*
 * Code-behind for a Grid-based XAML section whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Markers
{
    public partial class PropertiesPanelMarkerSection : Grid
    {
        public PropertiesPanelMarkerSection()
        {
            InitializeComponent();
        }
    }
}
