using System.Windows.Controls;

namespace Zoom.Views
{
    /// <summary>
    /// Interaction logic for SignedInView.xaml
    /// </summary>
    public partial class SignedInView : Grid
    {
        public SignedInView()
        {
            // Loads the XAML-defined children; nothing in the view is reachable before this runs.
            InitializeComponent();
        }
    }
}
