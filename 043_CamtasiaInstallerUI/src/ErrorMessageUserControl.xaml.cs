using System.Windows;
using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class ErrorMessageUserControl : UserControl
    {
        /// <summary>
        /// The code, message and log link text blocks start empty and must be filled from outside.
        /// </summary>
        public ErrorMessageUserControl()
        {
            InitializeComponent();
        }
    }
}
