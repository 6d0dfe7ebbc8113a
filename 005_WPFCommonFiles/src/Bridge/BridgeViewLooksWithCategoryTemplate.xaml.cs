/*
 * Code-behind for a Grid-derived template defined in XAML; construction only loads the markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Interaction logic for BridgeViewLooksWithCategoryTemplate.xaml
    /// </summary>
    public partial class BridgeViewLooksWithCategoryTemplate : Grid
    {
        public BridgeViewLooksWithCategoryTemplate()
        {
            InitializeComponent();
        }
    }
}
