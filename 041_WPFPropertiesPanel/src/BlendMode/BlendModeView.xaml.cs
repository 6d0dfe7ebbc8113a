using System.Windows.Controls;

namespace WPFPropertiesPanel.BlendMode
{
    /// <summary>
    /// Interaction logic for BlendModeView.xaml
    /// </summary>
    public partial class BlendModeView : UserControl
    {
        public BlendModeView()
        {
            // Loads the XAML-declared slider and text boxes; named fields stay null before this.
            InitializeComponent();
        }
    }
}
