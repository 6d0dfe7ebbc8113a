/*
 * Code-behind for a WPF user control defined in XAML; its constructor only loads that markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Interaction logic for BridgeViewLayoutsWithCategoryTemplate.xaml
    /// </summary>
    public partial class BridgeViewLayoutsWithCategoryTemplate : UserControl
    {
        public BridgeViewLayoutsWithCategoryTemplate()
        {
            InitializeComponent();
        }

    }
}
