using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for RecordingGroupControl.xaml
    /// </summary>
    public partial class RecordingGroupControl : UserControl
    {
        public RecordingGroupControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
