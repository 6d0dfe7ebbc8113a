/*
 * Code-behind for the properties panel theme picker user control; it only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Theming.PickerControl
{
    /// <summary>
    /// Interaction logic for PropertiesPanelThemePickerControl.xaml
    /// </summary>
    public partial class PropertiesPanelThemePickerControl : UserControl
    {
        public PropertiesPanelThemePickerControl()
        {
            // Loads the control's XAML-defined content; without this call the control has no
            // visual tree.
            InitializeComponent();
        }
    }


}
