/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Mask
{
    public partial class MaskView : UserControl
    {
        public MaskView()
        {
            InitializeComponent();
        }
    }
}
