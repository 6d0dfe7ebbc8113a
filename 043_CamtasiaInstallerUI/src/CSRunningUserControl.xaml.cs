using System.Windows;

namespace CamtasiaInstallerUI
{
    public partial class CSRunningUserControl
    {
        /// <summary>
        /// The markup holds only an empty grid, so this control shows nothing of its own.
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
