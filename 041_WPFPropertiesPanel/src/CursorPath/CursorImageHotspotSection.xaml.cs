/*
 * Code-behind for the hotspot section view, which only loads its markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    public partial class CursorImageHotspotSection : UserControl
    {
        public CursorImageHotspotSection()
        {
            InitializeComponent();
        }
    }
}
