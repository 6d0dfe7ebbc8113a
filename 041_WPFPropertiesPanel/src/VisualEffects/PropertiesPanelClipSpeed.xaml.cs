/*
 * Clip speed control code-behind; construction just runs InitializeComponent, which builds the
 * element tree declared in XAML.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelClipSpeed.xaml
    /// </summary>
    public partial class PropertiesPanelClipSpeed : UserControl
    {
        public PropertiesPanelClipSpeed()
        {
            InitializeComponent();
        }
    }
}
