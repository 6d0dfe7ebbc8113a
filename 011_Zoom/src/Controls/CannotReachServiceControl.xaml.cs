using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for CannotReachServiceControl.xaml
    /// </summary>
    public partial class CannotReachServiceControl : UserControl
    {
        public CannotReachServiceControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
