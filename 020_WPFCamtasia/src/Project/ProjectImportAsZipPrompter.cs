/*
 * Shows the zipped-project import content as a modal dialog for the given view model.
 */
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.DataTypes;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Project
{
    [ExcludeFromCodeCoverage]
    public static class ProjectImportAsZipPrompter
    {
        /// <summary>
        /// Returns the dialog's boolean result unchanged.
        /// </summary>
        public static bool PromptOpenZippedProjectDialog(ImportProjectAsZipContentViewModel viewModel)
        {
            return ReusableDialog.ShowModal(new ImportProjectAsZipContent(viewModel), false);
        }
    }
}
