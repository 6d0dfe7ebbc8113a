/*
 * Code-behind for a user control that has no logic of its own; its constructor just loads the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelUnsupportedEffects.xaml
    /// </summary>
    public partial class PropertiesPanelUnsupportedEffects : UserControl
    {
        public PropertiesPanelUnsupportedEffects()
        {
            InitializeComponent();
        }
    }
}
