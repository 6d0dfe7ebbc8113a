/*
 * Abstracts two dialogs: a delete confirmation whose answer returns as bool, and an import failure
 * notice given the file path.
 */
namespace WPFPropertiesPanel.CursorPath
{
    public interface ICursorImageDialogDisplayer
    {
        bool ShowDeleteCursorImageConfirmation();
        void ShowFailedToImportCursorDialog(string filepath);
    }
}
