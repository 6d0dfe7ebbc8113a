/*
 * Chroma key section control whose code-behind does nothing beyond loading its XAML markup when
 * constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelChromaKeySection.xaml
    /// </summary>
    public partial class PropertiesPanelChromaKeySection : UserControl
    {
        public PropertiesPanelChromaKeySection()
        {
            InitializeComponent();
        }
    }
}
