/*
 * Code-behind for a WPF user control; the constructor calls InitializeComponent to build the
 * content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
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
