/*
 * Code-behind for a WPF user control with no logic of its own; everything it shows is defined in
 * the XAML markup that its constructor loads.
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
    public partial class PropertiesPanelCursorSpotlightSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelCursorSpotlightSection()
        {
            InitializeComponent();
        }
    }
}
