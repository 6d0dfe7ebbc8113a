using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for NoResultsControl.xaml
    /// </summary>
    public partial class NoResultsControl : UserControl
    {
        public NoResultsControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
