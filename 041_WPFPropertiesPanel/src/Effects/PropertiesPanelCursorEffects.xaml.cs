/*
 * Code-behind for a WPF user control whose visual content comes entirely from its paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorEffects.xaml
    /// </summary>
    public partial class PropertiesPanelCursorEffects : UserControl
    {
        public PropertiesPanelCursorEffects()
        {
            // Builds the control's element tree from its XAML; omitting this call leaves the
            // control empty.
            InitializeComponent();
        }
    }
}
