/*
 * Code-behind for the noise-removal section control. Its constructor does nothing beyond loading
 * the XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelNoiseRemovalSection.xaml
    /// </summary>
    public partial class PropertiesPanelNoiseRemovalSection : UserControl
    {
        public PropertiesPanelNoiseRemovalSection()
        {
            InitializeComponent();
        }
    }
}
