/*
 * Window shown while a project loads. Once loaded, it subscribes to the progress view model's
 * ProgressComplete event and closes itself through the application dispatcher, so Close runs on
 * the UI thread.
 */
using System.Windows;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for ProjectLoadWindow.xaml
    /// </summary>
    public partial class ProjectLoadWindow : Window
    {
        public ProjectLoadWindow()
        {
            InitializeComponent();
        }

        private void ProjectLoadWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ProjectLoadProgressViewModel)DataContext).ProgressComplete += (_, __) => Application.Current.Dispatcher.Invoke(Close);
        }
    }
}
