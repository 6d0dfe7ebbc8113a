using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for DownloadProgressControl.xaml
    /// </summary>
    public partial class DownloadProgressControl : UserControl
    {
        public DownloadProgressControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
