using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for RecordingFileControl.xaml
    /// </summary>
    public partial class RecordingFileControl : UserControl
    {
        public RecordingFileControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
