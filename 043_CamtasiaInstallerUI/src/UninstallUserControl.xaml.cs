/*
 * Code-behind for the uninstall page; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class UninstallUserControl : UserControl
    {
        public UninstallUserControl()
        {
            InitializeComponent();
        }
    }
}
