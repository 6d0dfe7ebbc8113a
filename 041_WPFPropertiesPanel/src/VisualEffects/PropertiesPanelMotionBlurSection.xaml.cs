/*
 * Motion blur section code-behind; constructing it loads the XAML markup and nothing else runs
 * here.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelMotionBlurSection.xaml
    /// </summary>
    public partial class PropertiesPanelMotionBlurSection : UserControl
    {
        public PropertiesPanelMotionBlurSection()
        {
            InitializeComponent();
        }
    }
}
