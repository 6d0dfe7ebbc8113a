/*
 * Drop shadow section code-behind, which only calls InitializeComponent so the XAML-defined
 * content is created with the control.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelDropShadowSection.xaml
    /// </summary>
    public partial class PropertiesPanelDropShadowSection : UserControl
    {
        public PropertiesPanelDropShadowSection()
        {
            InitializeComponent();
        }
    }
}
