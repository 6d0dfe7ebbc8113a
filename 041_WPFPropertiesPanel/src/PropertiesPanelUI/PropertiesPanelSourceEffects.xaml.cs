/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading its markup.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelSourceEffects.xaml
    /// </summary>
    public partial class PropertiesPanelSourceEffects : UserControl
    {
        public PropertiesPanelSourceEffects()
        {
            // Builds the markup's elements; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
