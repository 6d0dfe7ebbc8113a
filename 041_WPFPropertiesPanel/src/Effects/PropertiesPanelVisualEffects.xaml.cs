/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelVisualEffects.xaml
    /// </summary>
    public partial class PropertiesPanelVisualEffects : UserControl
    {
        public PropertiesPanelVisualEffects()
        {
            InitializeComponent();
        }
    }
}
