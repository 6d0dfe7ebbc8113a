/*
 * Shows the modal dialogs used by the cursor image view models: a delete confirmation and an
 * import-failure error.
 */
using System.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImageDialogDisplayer : ICursorImageDialogDisplayer
    {
        public bool ShowDeleteCursorImageConfirmation()
        {
            // The product name string fills the confirmation text's placeholder, and ShowModal's
            // result is returned directly to the caller.
            return ReusableDialog.ShowModal(new CursorImageConfirmationDialog(string.Format(WPFElementsRes.Properties.Resources.IDS_Delete_Cursor_Confirmation, "Camtasia"), WPFElementsRes.Properties.Resources.IDS_Delete), false);
        }

        public void ShowFailedToImportCursorDialog(string filepath)
        {
            // Only the file name, not the full path, appears in the message, and the dialog result
            // is discarded.
            var errorMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Import_Failed_General, Path.GetFileName(filepath));
            _ = ReusableDialog.ShowModal(new MessageBoxContent("Camtasia Editor", errorMessage, MessageBoxContentImage.Error), false);
        }
    }
}
