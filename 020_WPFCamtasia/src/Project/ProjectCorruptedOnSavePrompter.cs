/*
 * Shows a blocking error dialog titled for the editor, with the corrupt-while-zipping message and
 * OK and Cancel buttons, and returns the dialog's boolean result to the caller.
 */
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Project
{
    [ExcludeFromCodeCoverage]
    public static class ProjectCorruptedOnSavePrompter
    {
        public static bool HandleProjectCorruptedOnSave()
        {
            return new ReusableDialogWrapper().ShowModal("Camtasia Editor", Resources.IDS_Corrupt_Project_While_Zipping, Resources.IDS_OK, Resources.IDS_Cancel, MessageBoxContentImage.Error, null, null);
        }
    }
}
