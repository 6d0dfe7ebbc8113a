/*
 * Restart prompt window whose view model is a new RestartWindowViewModel; FinishedViewModel reads
 * its ShowDialog result, and dragging with the left button moves it.
 */
using System.Windows;
using System.Windows.Input;
using CSBA.Windows;

namespace CSBA.Windows
{
    /// <summary>
    /// Interaction logic for RestartWindow.xaml
    /// </summary>
    public partial class RestartWindow : Window
    {
        public RestartWindow()
        {
            InitializeComponent();
            DataContext = new ViewModel.RestartWindowViewModel();
        }

        private void RestartWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
