/*
 * Code-behind for the effects panel of the properties UI. Its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{

    /// <summary>
    /// Interaction logic for PropertiesPanelEffects.xaml
    /// </summary>
    public partial class PropertiesPanelEffects : UserControl
    {

        public PropertiesPanelEffects()
        {
            InitializeComponent();
        }
    }
}
