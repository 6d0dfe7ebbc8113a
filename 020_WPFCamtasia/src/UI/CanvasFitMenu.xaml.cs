using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CanvasFitMenu.xaml
    /// </summary>
    public partial class CanvasFitMenu : UserControl
    {
        public CanvasFitMenu()
        {
            // Builds the control from its XAML.
            InitializeComponent();
        }
    }
}
