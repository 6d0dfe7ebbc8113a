using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// Interaction logic for FinishedUserControl.xaml
    /// </summary>
    public partial class FinishedUserControl : UserControl
    {
        /// <summary>
        /// Shows the finished view model's header and message; Finish binds its FinishCommand.
        /// </summary>
        public FinishedUserControl()
        {
            InitializeComponent();
        }
    }
}
