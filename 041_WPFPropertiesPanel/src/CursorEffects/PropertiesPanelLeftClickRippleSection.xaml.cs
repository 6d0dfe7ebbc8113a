/*
 * WPF user control code-behind whose single constructor loads its XAML layout and adds no event
 * handling or fields.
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
    /// Interaction logic for PropertiesPanelLeftClickRippleSection.xaml
    /// </summary>
    public partial class PropertiesPanelLeftClickRippleSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelLeftClickRippleSection()
        {
            // Loading the markup here creates the child elements and applies their property
            // values, so nothing in this control can be referenced before this line runs.
            InitializeComponent();
        }
    }
}
