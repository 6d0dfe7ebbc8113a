using System.Windows.Controls;

namespace WPFCommonFiles.Updater
{
    /// <summary>
    /// Interaction logic for UpdaterBanner.xaml
    /// </summary>
    public partial class UpdaterBanner : Grid
    {
        /// <summary>
        /// Banner shell; its content comes from the bound state view model.
        /// </summary>
        public UpdaterBanner()
        {
            InitializeComponent();
        }
    }
}
