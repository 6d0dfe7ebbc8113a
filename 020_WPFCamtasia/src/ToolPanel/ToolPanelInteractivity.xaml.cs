/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel
{
    public partial class ToolPanelInteractivity : UserControl
    {
        public ToolPanelInteractivity()
        {
            InitializeComponent();
        }
    }
}
