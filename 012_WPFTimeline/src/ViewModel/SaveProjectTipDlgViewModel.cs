/*
 * Configures a reusable dialog for a save-project tip. It shows an OK button and a
 * don't-show-again checkbox, hides the secondary button, and offers a command that runs the
 * caller's learn-more action.
 */
using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFTimeline.ViewModel
{
    public class SaveProjectTipDlgViewModel : ReusableDialogViewModel
    {
        private readonly Action _learnMoreAction;

        public SaveProjectTipDlgViewModel(string headerText, Action learnMoreAction)
        {
            // Both arguments are checked before any dialog property is set, so a bad call leaves
            // no half-configured dialog behind.
            if (string.IsNullOrEmpty(headerText)) throw new ArgumentNullException(nameof(headerText));

            _learnMoreAction = learnMoreAction ?? throw new ArgumentNullException(nameof(learnMoreAction));

            HeaderText = headerText;
            ShowSecondaryActionButton = false;
            ShowCheckbox = true;
            CheckboxText = Resources.IDS_DontShowAgain;
            PrimaryButtonText = Resources.IDS_OK;

            LaunchSaveProjectTipUrlCommand = new RelayCommand(LaunchSaveProjectTipUrl);
        }

        private void LaunchSaveProjectTipUrl()
        {
            _learnMoreAction.Invoke();
        }

        public ICommand LaunchSaveProjectTipUrlCommand { get; }
    }
}
