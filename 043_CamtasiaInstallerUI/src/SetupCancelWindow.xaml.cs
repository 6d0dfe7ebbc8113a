/*
 * Modal dialog asking whether to cancel setup. Its owner attaches the exit action with
 * SetExitSetupHandler, while the close and resume buttons both set DialogResult false so
 * ShowDialog reports that the user chose to continue.
 */
namespace CamtasiaInstallerUI
{
    using System.Windows;
    using System.Windows.Input;
    /// <summary>
    /// Interaction logic for SetupCancelWindow.xaml
    /// </summary>
    public partial class SetupCancelWindow : Window
    {
        public SetupCancelWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call adds another handler, so calling it twice runs the exit action twice.
        /// </summary>
        public void SetExitSetupHandler(RoutedEventHandler handler)
        {
            ExitSetupButton.Click += handler;
        }

        private void Background_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        private void ResumeButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }
    }
}
