/*
 * Code-behind for a toggle button whose content is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.Bridge
{
    public partial class BridgeExportButton : ToggleButton
    {
        public BridgeExportButton()
        {
            InitializeComponent();
        }
    }
}
