/*
 * Hosts the unlink dialog content, assigning the supplied view model before InitializeComponent
 * builds the XAML-defined content.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Audiate
{
    /// <summary>
    /// Interaction logic for AudiateUnlinkDialog.xaml
    /// </summary>
    public partial class AudiateUnlinkDialog : ReusableDialogContent
    {
        public AudiateUnlinkDialog(AudiateUnlinkDialogViewModel audiateUnlinkDialogViewModel)
        {
            ViewModel = audiateUnlinkDialogViewModel;
            InitializeComponent();
        }
    }
}
