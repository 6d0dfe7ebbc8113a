/*
 * Closes the progress window when its view model reports completion or cancellation. DataContext
 * must already be a ProgressViewModel when Loaded fires, or the cast throws. Close is sent through
 * the application dispatcher so it runs on the UI thread wherever the events are raised.
 */
using System.Windows;
using WPFCamtasia.Extensibility;
using WPFCamtasia.Share;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }

        private void ProgressWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = (ProgressViewModel)DataContext;

            vm.ProgressCompleted += (_, __) =>
                {
                    Application.Current.Dispatcher.Invoke(Close);
                };

            vm.ProgressCanceled += (_, __) =>
                {
                    Application.Current.Dispatcher.Invoke(Close);
                };
        }
    }
}
