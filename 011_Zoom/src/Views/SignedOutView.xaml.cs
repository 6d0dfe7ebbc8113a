using System.Windows.Controls;

namespace Zoom.Views
{
    /// <summary>
    /// Interaction logic for SignedOutView.xaml
    /// </summary>
    public partial class SignedOutView : Grid
    {
        public SignedOutView()
        {
            // Loads the XAML-defined children; nothing in the view is reachable before this runs.
            InitializeComponent();
        }
    }
}
