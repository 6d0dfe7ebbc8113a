/*
 * Code-behind for the color adjustment section, with no logic of its own beyond loading its XAML
 * content at construction.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelColorAdjustmentSection.xaml
    /// </summary>
    public partial class PropertiesPanelColorAdjustmentSection : UserControl
    {
        public PropertiesPanelColorAdjustmentSection()
        {
            InitializeComponent();
        }
    }
}
