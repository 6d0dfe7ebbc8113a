using System.Windows;

namespace CamtasiaInstallerUI
{
    public partial class CSRunningUserControl
    {
        /// <summary>
        /// Shows which product is running (CSRunningText); the main window holds its Retry and Cancel buttons.
        /// </summary>
        public CSRunningUserControl()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
