/*
 * WPF user control code-behind that only loads its XAML in the constructor and holds no fields or
 * handlers of its own.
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
    /// Interaction logic for PropertiesPanelLeftClickTargetSection.xaml
    /// </summary>
    public partial class PropertiesPanelLeftClickTargetSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelLeftClickTargetSection()
        {
            // Builds the control's elements from its XAML; if it were removed, the control would
            // render with no content, and named elements would stay null.
            InitializeComponent();
        }
    }
}
