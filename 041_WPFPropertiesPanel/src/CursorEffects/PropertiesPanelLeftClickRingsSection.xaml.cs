/*
 * Code-behind for a WPF user control that holds no state; all of its visual content comes from
 * markup loaded during construction.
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
    /// Interaction logic for PropertiesPanelLeftClickRingsSection.xaml
    /// </summary>
    public partial class PropertiesPanelLeftClickRingsSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelLeftClickRingsSection()
        {
            // InitializeComponent builds the element tree from the XAML, and named elements stay
            // null until it returns, so any setup added here belongs after this call.
            InitializeComponent();
        }
    }
}
