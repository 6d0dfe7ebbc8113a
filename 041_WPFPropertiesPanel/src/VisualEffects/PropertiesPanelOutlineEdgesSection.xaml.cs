/*
 * Outline edges section user control, whose constructor only loads its XAML-declared content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelOutlineEdgesSection.xaml
    /// </summary>
    public partial class PropertiesPanelOutlineEdgesSection : UserControl
    {
        public PropertiesPanelOutlineEdgesSection()
        {
            InitializeComponent();
        }
    }
}
