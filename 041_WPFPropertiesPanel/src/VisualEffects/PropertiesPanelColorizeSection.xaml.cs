/*
 * Colorize section user control; its constructor does no more than load the XAML-declared content
 * via InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelColorizeSection.xaml
    /// </summary>
    public partial class PropertiesPanelColorizeSection : UserControl
    {
        public PropertiesPanelColorizeSection()
        {
            InitializeComponent();
        }
    }
}
