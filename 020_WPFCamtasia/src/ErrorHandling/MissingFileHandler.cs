/*
 * Lets the user pick a replacement for a file that cannot be found, using a single-select open
 * dialog filtered to one supported file category. The old path supplies the file name for the
 * title and the starting folder. The method returns the chosen path, or an empty string if the
 * dialog is cancelled.
 */
using System;
using System.IO;
using System.Linq;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using SystemWrapper.IO;
using WPFSharedFiles.Dialogs;
using static SharedManagedTypes.SupportedFileExtensions.SupportedFileExtensionFilterBuilder;
using static WPFElementsRes.Properties.Resources;

namespace WPFCamtasia.ErrorHandling
{
    public class MissingFileHandler
    {
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;

        public MissingFileHandler(
            IOpenFileDialogWrapper openFileDialogWrapper,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder)
        {
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException("openFileDialogWrapper");
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder
                ?? throw new ArgumentNullException("supportedFileExtensionFilterBuilder");
        }

        public string BrowseForMissingFile(string originalFilePath)
        {
            string fileDirectory = string.Empty;
            string fileName = string.Empty;

            // For a null path both lifted comparisons become null >= 0, which is false. The blank
            // check below then leaves directory and name empty.
            bool isPath = originalFilePath?.IndexOfAny(Path.GetInvalidPathChars()) >= 0;
            bool isFileName = Path.GetFileName(originalFilePath)?.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0;

            // Only a non-blank path with no invalid path characters, and no invalid file-name
            // characters in its name, is split. Otherwise the title formats an empty name and the
            // dialog gets an empty initial directory.
            if (!string.IsNullOrWhiteSpace(originalFilePath) && isPath == false && isFileName == false)
            {
                fileDirectory = Path.GetDirectoryName(originalFilePath);
                fileName = Path.GetFileName(originalFilePath);
            }

            string importFilter = _supportedFileExtensionFilterBuilder.BuildFileExtensionFilter(DefaultSupportedFileCategories.CamtasiaFilesOnly, Enumerable.Empty<string>());

            // The dialog is created before any property is set, so the settings below apply to
            // that new dialog.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Filter = importFilter;
            _openFileDialogWrapper.FilterIndex = 0;
            _openFileDialogWrapper.Title = string.Format(IDS_Error_CannotFindFile, fileName);
            _openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), fileDirectory);
            _openFileDialogWrapper.Multiselect = false;
            if (!_openFileDialogWrapper.ShowDialog())
            {
                return string.Empty;
            }

            return _openFileDialogWrapper.FileName;
        }
    }
}
