using System.Windows.Controls;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Interaction logic for ToolPanelMediaBin.xaml
    /// </summary>
    public partial class ToolPanelMediaBin : UserControl
    {
        /// <summary>
        /// Hosts the media, asset and library tabs.
        /// </summary>
        public ToolPanelMediaBin()
        {
            InitializeComponent();
        }
    }
}
