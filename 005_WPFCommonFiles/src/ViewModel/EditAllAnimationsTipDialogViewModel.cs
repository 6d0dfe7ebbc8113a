/*
 * Sets up a tip dialog with Yes and No buttons, a checkbox and no window close button, using
 * localized texts for the header, the checkbox and both buttons.
 */
namespace WPFCommonFiles.ViewModel;

internal class EditAllAnimationsTipDialogViewModel : WPFSharedFiles.Dialogs.ReusableDialogViewModel
{
    public EditAllAnimationsTipDialogViewModel()
    {
        HeaderText = WPFElementsRes.Properties.Resources.IDS_EditAllAnimations_Tip_HeaderText;
        ShowWindowCloseButton = false;
        ShowCheckbox = true;
        CheckboxText = WPFElementsRes.Properties.Resources.IDS_DontShowAgain;
        ShowPrimaryActionButton = true;
        ShowSecondaryActionButton = true;
        PrimaryButtonText = WPFElementsRes.Properties.Resources.IDS_Yes;
        SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_No;
    }
}
