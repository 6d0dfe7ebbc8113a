/*
 * Window code-behind that closes itself when its ProjectLoadProgressViewModel raises
 * ProgressComplete, subscribing once the window has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.Project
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

        /// <summary>
        /// The cast requires the DataContext to be a ProjectLoadProgressViewModel. Any other type
        /// throws, and a null DataContext fails on access.
        /// </summary>
        private void ProjectLoadWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ProjectLoadProgressViewModel) DataContext).ProgressComplete += OnProgressComplete;
        }

        private void OnProgressComplete(object? sender, System.EventArgs e)
        {
            // Close is marshalled through the application dispatcher, so it runs on the UI thread
            // whichever thread raised the event.
            Application.Current.Dispatcher.Invoke(Close);
        }
    }
}
