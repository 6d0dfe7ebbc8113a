/*
 * Code-behind for a user control whose layout and bindings live in its XAML; the constructor only
 * loads that markup.
 */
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
            InitializeComponent();
        }
    }
}
