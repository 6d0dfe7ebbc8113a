/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelSourceEffects.xaml
    /// </summary>
    public partial class PropertiesPanelSourceEffects : UserControl
    {
        public PropertiesPanelSourceEffects()
        {
            InitializeComponent();
        }
    }
}
