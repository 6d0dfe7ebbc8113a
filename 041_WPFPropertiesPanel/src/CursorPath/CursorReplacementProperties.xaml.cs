/*
 * Code-behind for the cursor replacement properties view; when constructed it only loads the
 * layout defined in its XAML.
 */
using InteropDependencies;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorReplacementProperties.xaml
    /// </summary>
    public partial class CursorReplacementProperties : UserControl
    {
        public CursorReplacementProperties()
        {
            InitializeComponent();
        }
    }
}
