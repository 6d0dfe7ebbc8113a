using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for RecordingHeaderControl.xaml
    /// </summary>
    public partial class RecordingHeaderControl : UserControl
    {
        public RecordingHeaderControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
