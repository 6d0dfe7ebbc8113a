/*
 * Code-behind for a user control whose markup is loaded by InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorColor
{
    public partial class CursorColorView : UserControl
    {
        public CursorColorView()
        {
            InitializeComponent();
        }
    }
}
