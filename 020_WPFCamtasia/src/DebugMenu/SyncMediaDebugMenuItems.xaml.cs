/*
 * Code-behind for a debug menu item; its items come from the markup loaded by InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFCamtasia.DebugMenu
{
    public partial class SyncMediaDebugMenuItems : MenuItem
    {
        public SyncMediaDebugMenuItems()
        {
            InitializeComponent();
        }
    }
}
