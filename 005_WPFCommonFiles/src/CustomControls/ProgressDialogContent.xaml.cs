using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.CustomControls
{
    /// <summary>
    /// The body of a progress dialog: its description, step count, progress bar and time left,
    /// shown by a ProgressDialogViewModel that the dialog's header and Cancel button share.
    /// </summary>
    public partial class ProgressDialogContent : ReusableDialogContent
    {
        public ProgressDialogContent(string title, string description)
        {
            InitializeComponent();
            ViewModel = new ProgressDialogViewModel(title, description);
        }
    }
}
