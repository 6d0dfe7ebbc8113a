/*
 * Code-behind for the library media bin control; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel
{
    public partial class ToolPanelLibraryMediaBin : UserControl
    {
        public ToolPanelLibraryMediaBin()
        {
            InitializeComponent();
        }
    }
}
