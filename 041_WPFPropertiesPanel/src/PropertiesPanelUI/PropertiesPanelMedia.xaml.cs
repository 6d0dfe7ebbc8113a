/*
 * Code-behind for the media panel, a Grid subclass whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelMedia.xaml
    /// </summary>
    public partial class PropertiesPanelMedia : Grid
    {
        public PropertiesPanelMedia()
        {
            InitializeComponent();
        }
    }
}
