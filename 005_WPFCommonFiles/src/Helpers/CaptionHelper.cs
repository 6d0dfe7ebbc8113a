using System.IO;
using SharedManagedTypes.SupportedFileExtensions;
using SystemWrapper.IO;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Helpers
{
    public static class CaptionHelper
    {
        /// <summary>
        /// Helper method that sets up and shows the Save File Dialog to export captions.
        /// </summary>
        /// <param name="defaultDirectory">Default path for the save dialog</param>
        /// <param name="supportedCaptionFileExtensionChecker">The object handling the supported caption extensions and naming of the FileDialog filter box.</param>
        /// <param name="projectPath">Path of the sof for this project.</param>
        /// <returns>The file path of exported captions, empty if the file dialog was cancelled.</returns>
        public static string GetExportFilePath(IEditorConfig config, ISaveFileDialogWrapper saveFileDialogWrapper, string defaultDirectory, ISupportedCaptionFileExtensions supportedCaptionFileExtensionChecker, string projectPath)
        {
            var supportedFilterString = supportedCaptionFileExtensionChecker.BuildSupportedExportFilterString();
            // Show FileDialog
            saveFileDialogWrapper.CreateFileDialog();
            saveFileDialogWrapper.Filter = supportedFilterString;
            saveFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), Directory.Exists(config.GeneralConfig.MRUCaptionExportPath) ? config.GeneralConfig.MRUCaptionExportPath : defaultDirectory);
            saveFileDialogWrapper.Title = Resources.IDS_Caption_Export_Title;
            saveFileDialogWrapper.FileName = string.IsNullOrEmpty(projectPath)
                ? Resources.IDS_Generic_Untitled
                : Path.GetFileNameWithoutExtension(projectPath);

            if (!saveFileDialogWrapper.ShowDialog())
            {
                return string.Empty;
            }

            // The remembered folder is updated only when a name was chosen, so an empty result
            // leaves the previous folder in place.
            if (!string.IsNullOrEmpty(saveFileDialogWrapper.FileName))
            {
                // Stash this path (so future attempts start here instead of 'Documents')
                config.GeneralConfig.MRUCaptionExportPath = Path.GetDirectoryName(saveFileDialogWrapper.FileName);
            }

            return saveFileDialogWrapper.FileName;
        }
    }
}
