/*
 * Code-behind for the language dialog's window chrome: custom close and minimize buttons, and
 * dragging the window by its background.
 */
using System.Windows;
using System.Windows.Input;

namespace CSBA.Windows
{
    /// <summary>
    /// SelectLanguageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SelectLanguageDialog
    {
        public SelectLanguageDialog()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // If the dialog was shown with ShowDialog, closing here without a DialogResult makes
            // ShowDialog return false.
            Close();
        }

        private void btnMinimize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void Background_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
