using System.Windows;
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class ErrorMessageUserControl : UserControl
    {
        /// <summary>
        /// The code, message and log link text blocks are bound to the error message view model.
        /// </summary>
        public ErrorMessageUserControl()
        {
            InitializeComponent();
        }
    }
}
