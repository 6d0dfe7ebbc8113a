/*
 * Code-behind for the modify page; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class ModifyUserControl : UserControl
    {
        public ModifyUserControl()
        {
            InitializeComponent();
        }
    }
}
