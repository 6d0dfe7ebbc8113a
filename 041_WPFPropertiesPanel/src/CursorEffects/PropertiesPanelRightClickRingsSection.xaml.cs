/*
 * WPF user control code-behind holding no state, whose constructor loads the XAML markup that
 * defines everything the control displays.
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
    /// Interaction logic for PropertiesPanelRightClickRingsSection.xaml
    /// </summary>
    public partial class PropertiesPanelRightClickRingsSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelRightClickRingsSection()
        {
            // The XAML element tree is created by this call, so any code placed before it would
            // see named elements as null and no child content.
            InitializeComponent();
        }
    }
}
