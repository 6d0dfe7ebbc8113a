/*
 * Code-behind for the change page; the constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// Interaction logic for ChangeUserControl.xaml
    /// </summary>
    public partial class ChangeUserControl : UserControl
    {
        public ChangeUserControl()
        {
            InitializeComponent();
        }
    }
}
