/*
 * Wraps a save-template tip dialog: modal display with a learn-more callback, and a show-again
 * check.
 */
using WPFCommonFiles;

namespace WPFCamtasia.Project
{
    public interface ISaveTemplateTipDlgWrapper
    {
        void ShowModal(LaunchSaveTemplateTipHelpFunction learnMoreAction);
        bool ShowTipAgain();
    }
}
