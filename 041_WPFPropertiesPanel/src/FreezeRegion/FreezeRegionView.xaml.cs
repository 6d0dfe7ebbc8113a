/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.FreezeRegion
{
    public partial class FreezeRegionView : UserControl
    {
        public FreezeRegionView()
        {
            InitializeComponent();
        }
    }
}
