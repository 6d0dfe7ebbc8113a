/*
 * Read-only texts for a file remover dialog: header, confirmation message, selection label, in-use
 * tooltip and default warning.
 */
namespace WPFCommonFiles.Dialogs
{
    public interface IFileRemoverDialogTextProvider
    {
        string HeaderText { get; }
        string ConfirmationDialogMessage { get; }
        string SelectToRemoveLabel { get; }
        string FileInUseToolTip { get; }
        string WarningForDefault { get; }
    }
}
