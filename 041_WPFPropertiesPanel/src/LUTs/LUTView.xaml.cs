/*
 * Code-behind for a XAML user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.LUTs
{
    public partial class LUTView : UserControl
    {
        public LUTView()
        {
            InitializeComponent();
        }
    }
}
