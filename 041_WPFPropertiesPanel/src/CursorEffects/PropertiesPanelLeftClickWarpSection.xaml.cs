/*
 * WPF user control code-behind with no logic; the constructor loads the XAML-defined layout that
 * gives the control its content.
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
    /// Interaction logic for PropertiesPanelLeftClickWarpSection.xaml
    /// </summary>
    public partial class PropertiesPanelLeftClickWarpSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelLeftClickWarpSection()
        {
            // Creating the markup-defined children here means they exist as soon as the
            // constructor returns, before the control is added to any visual tree.
            InitializeComponent();
        }
    }
}
