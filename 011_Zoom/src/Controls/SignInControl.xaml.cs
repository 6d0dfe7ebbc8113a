using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// Interaction logic for SignInControl.xaml
    /// </summary>
    public partial class SignInControl : UserControl
    {
        public SignInControl()
        {
            // Loads the XAML layout; without it the control renders empty.
            InitializeComponent();
        }
    }
}
