using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class OptionsUserControl : UserControl
    {
        /// <summary>
        /// The location box and option check boxes start unset, and nothing here reads them.
        /// </summary>
        public OptionsUserControl()
        {
            InitializeComponent();
        }
    }
}
