/*
 * Code-behind for a user control whose layout lives entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelKeystrokeSection.xaml
    /// </summary>
    public partial class PropertiesPanelKeystrokeSection : UserControl
    {
        public PropertiesPanelKeystrokeSection()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
