/*
 * Restart prompt window. Its constructor loads the markup and then sets a new
 * RestartWindowViewModel as the data context. A left-button press on the window starts a drag.
 */
using System.Windows;
using System.Windows.Input;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using CamtasiaInstallerUI.ViewModel;

namespace CamtasiaInstallerUI.Windows
{
    /// <summary>
    /// Interaction logic for RestartWindow.xaml
    /// </summary>
    public partial class RestartWindow : Window
    {
        public RestartWindow()
        {
            this.InitializeComponent();
            this.DataContext = new RestartWindowViewModel();
        }

        private void RestartWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left mouse button to be down, which this handler's event
            // ensures.
            this.DragMove();
        }
    }
}
