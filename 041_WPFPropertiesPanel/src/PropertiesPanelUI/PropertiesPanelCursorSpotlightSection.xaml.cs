/*
 * Code-behind for a WPF UserControl; the constructor's single step loads its declared XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorSpotlightSection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorSpotlightSection : UserControl
    {
        public PropertiesPanelCursorSpotlightSection()
        {
            // Builds the XAML content, which must happen before any named child element is
            // accessed.
            this.InitializeComponent();
        }
    }
}
