/*
 * Code-behind for the language selection window that handles only window chrome. The minimize
 * button minimizes the window, a left-button press on the background drags it, and the constructor
 * only loads the markup.
 */
using System.Windows;
using System.Windows.Input;
using CamtasiaInstallerUI.ViewModel;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.Windows
{
    public partial class SelectLanguageDialog : Window
    {
        public SelectLanguageDialog()
        {
            this.InitializeComponent();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void Background_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
