/*
 * Supplies the LUT-specific localized strings shown by the generic file remover dialog. Each
 * property reads its resource again on every access.
 */
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LUTs
{
    public class LUTFileRemoverDialogTextProvider : IFileRemoverDialogTextProvider
    {
        public string HeaderText => Resources.IDS_LUT_Remove_Files;

        public string ConfirmationDialogMessage => Resources.IDS_LUT_Remove_Files_Confirmation_Message;

        public string SelectToRemoveLabel => Resources.IDS_LUT_Select_Files_To_Remove;

        public string FileInUseToolTip => Resources.IDS_LUT_ToolTip_File_In_Use;

        public string WarningForDefault => Resources.IDS_LUT_Warning_For_Default_Files;
    }
}
