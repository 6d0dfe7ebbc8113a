/*
 * Code-behind for a Grid-based tab that only loads its XAML content.
 */
using System.Windows.Controls;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.PlaceholderMedia
{
    public partial class PlaceholderMediaTab : Grid
    {
        public PlaceholderMediaTab()
        {
            this.InitializeComponent();
        }
    }
}
