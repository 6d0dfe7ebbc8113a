/*
 * Code-behind for the install page; the constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// Interaction logic for InstallUserControl.xaml
    /// </summary>
    public partial class InstallUserControl : UserControl
    {
        public InstallUserControl()
        {
            InitializeComponent();
        }
    }
}
