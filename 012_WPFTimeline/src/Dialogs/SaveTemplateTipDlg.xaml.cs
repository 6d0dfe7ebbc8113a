/*
 * Builds the template-files version of the project tip dialog. It reuses that dialog's view model
 * and passes it the template-files resource text.
 */
using WPFCommonFiles;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFTimeline.ViewModel;


namespace WPFTimeline.Dialogs;

public partial class SaveTemplateTipDlg : ReusableDialogContent
{
    public SaveTemplateTipDlg(LaunchSaveTemplateTipHelpFunction learnMoreAction)
    {
        var content = $"{string.Format(WPFElementsRes.Properties.Resources.IDS_Template_Files, "Camtasia")}";

        // Wraps the help delegate in a local function so it can be passed where the shared view
        // model expects an Action.
        void LearnMoreAction()
        {
            learnMoreAction();
        }

        ViewModel = new SaveProjectTipDlgViewModel(content, LearnMoreAction);

        InitializeComponent();
    }
}
