using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    public partial class OptionsUserControl : UserControl
    {
        /// <summary>
        /// The location box and option check boxes are bound to the options view model, which hands them to the bootstrapper.
        /// </summary>
        public OptionsUserControl()
        {
            InitializeComponent();
        }
    }
}
