/*
 * WPF user control code-behind with no fields or handlers; the constructor loads the XAML that
 * supplies the control's visible content.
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
    /// Interaction logic for PropertiesPanelRightClickScopeSection.xaml
    /// </summary>
    public partial class PropertiesPanelRightClickScopeSection : System.Windows.Controls.UserControl
    {
        public PropertiesPanelRightClickScopeSection()
        {
            // Named elements from the XAML become usable only after this call, so initialization
            // that touches them has to come after this line.
            InitializeComponent();
        }
    }
}
