/*
 * Dialog content for cancelling a voice narration recording. Its view model, set before
 * InitializeComponent, labels three buttons Restart, Delete and Save and hides the help and
 * window-close buttons. In CancelRecording, these buttons map to the primary, secondary and third
 * results.
 */
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.VoiceNarration
{
    public partial class VoiceNarrationCancelRecordingDialog : ReusableDialogContent
    {
        public VoiceNarrationCancelRecordingDialog()
        {
            ViewModel = new VoiceNarrationCancelRecordingDialogViewModel();
            InitializeComponent();
        }
    }
    
    class VoiceNarrationCancelRecordingDialogViewModel : ReusableDialogViewModel
    {
        public VoiceNarrationCancelRecordingDialogViewModel() : base()
        {
            PrimaryButtonText = Resources.IDS_Restart;
            SecondaryButtonText = Resources.IDS_Delete;
            ThirdButtonText = Resources.IDS_Save;
            HeaderText = Resources.IDS_VoiceNarrationCancelDialog_HeaderText;
            ShowThirdActionButton = true;
            ShowHelpButton = false;
            ShowWindowCloseButton = false;
        }
    }
}
