/*
 * Dialog shell for the Smart Player options that builds its markup and binds the view model it is
 * handed.
 */
using System.Windows.Controls;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    /// <summary>
    /// Interaction logic for SmartPlayerOptionsDialog.xaml
    /// </summary>
    public partial class SmartPlayerOptionsDialog : ReusableDialogContent
    {
        public SmartPlayerOptionsDialog(SmartPlayerOptionsViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
        }
    }
}
