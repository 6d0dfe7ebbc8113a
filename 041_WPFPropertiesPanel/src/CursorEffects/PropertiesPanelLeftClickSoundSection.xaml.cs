/*
 * WPF user control code-behind whose constructor does nothing but load the XAML markup, leaving
 * all content and layout to that markup.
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
    /// Interaction logic for PropertiesPanelLeftClickSoundSection.xaml
    /// </summary>
    public partial class PropertiesPanelLeftClickSoundSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelLeftClickSoundSection()
        {
            // Until InitializeComponent runs the control is an empty UserControl, and
            // markup-declared children and their settings appear only once it has run.
            InitializeComponent();
        }
    }
}
