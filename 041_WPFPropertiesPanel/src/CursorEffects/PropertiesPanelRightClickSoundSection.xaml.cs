/*
 * WPF user control code-behind whose constructor just loads the XAML markup, leaving all layout
 * and content to that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using System.Windows.Markup;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelRightClickSoundSection.xaml
    /// </summary>
    public partial class PropertiesPanelRightClickSoundSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelRightClickSoundSection()
        {
            // Builds the control's elements from its XAML; without this call the control would
            // construct normally but display nothing.
            InitializeComponent();
        }
    }
}
