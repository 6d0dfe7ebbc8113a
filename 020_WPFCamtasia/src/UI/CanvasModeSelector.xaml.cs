using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CanvasModeSelector.xaml
    /// </summary>
    public partial class CanvasModeSelector : UserControl
    {
        public CanvasModeSelector()
        {
            // Builds the control from its XAML.
            InitializeComponent();
        }
    }
}
