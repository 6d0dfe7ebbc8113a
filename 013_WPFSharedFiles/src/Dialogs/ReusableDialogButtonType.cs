/*
 * Names the dialog buttons, with None meaning no button.
 */
namespace WPFSharedFiles.Dialogs
{
    public enum ReusableDialogButtonType
    {
        None,
        PrimaryButton,
        SecondaryButton,
        ThirdButton
    }
}
