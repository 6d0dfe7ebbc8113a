using System;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Dialogs;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// Shows the save-template tip dialog modally and keeps the dialog shown last, whose
    /// "don't show again" box tells whether the tip is shown next time.
    /// </summary>
    public class SaveTemplateTipDlgWrapper : ISaveTemplateTipDlgWrapper
    {
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private SaveTemplateTipDlg _saveTemplateTipDlg;

        public SaveTemplateTipDlgWrapper(IReusableDialogWrapper reusableDialogWrapper)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }

        public void ShowModal(LaunchSaveTemplateTipHelpFunction learnMoreAction)
        {
            _saveTemplateTipDlg = new SaveTemplateTipDlg(learnMoreAction);
            _reusableDialogWrapper.ShowReusableDialog(_saveTemplateTipDlg);
        }

        /// <summary>
        /// True until a dialog has been shown with its box checked.
        /// </summary>
        public bool ShowTipAgain() => _saveTemplateTipDlg?.ShowTipAgain() ?? true;
    }
}
