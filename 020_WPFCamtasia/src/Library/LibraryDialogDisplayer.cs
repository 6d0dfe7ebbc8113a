/*
 * Puts the library's dialogs behind one service: error message boxes, delete confirmations, the
 * conflict, create, import, add and rename dialogs, and a multi-select open-file dialog. Each
 * method builds its dialog and shows it modally through ReusableDialog. Choice dialogs then read
 * their result from the dialog after ShowModal returns. Error boxes share the library header and
 * the error image, and confirmations return ShowModal's bool. Only the open-file dialog uses the
 * injected file-extension filter builder.
 */
using SharedManagedTypes.SupportedFileExtensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Library;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using NeverTranslateNS;

namespace WPFCamtasia.Library
{
    public class LibraryDialogDisplayer : ILibraryDialogDisplayer
    {

        /// <summary>
        /// Each error method builds a MessageBoxContent and shows it modally; none of them returns
        /// a value.
        /// </summary>
        public void ShowGeneralRenameFailedErrorDialog()
        {
            // The header formats the library title resource with a fixed name literal, as the
            // other error boxes here do.
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Rename_Asset_Error, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void ShowLibraryRenameFailedErrorDialog()
        {
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Library_Rename_Error, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void ShowMaxPathErrorDialog()
        {
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Library_MaxPath_Error, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public DuplicateAssetChoice ShowDuplicateAssetDialog(string srcItemName, bool destIsAsset)
        {
            DuplicationAssetDialog dad = new DuplicationAssetDialog(srcItemName, destIsAsset);
            ReusableDialog.ShowModal(dad);
            // Read only after ShowModal returns, so the choice reflects the buttons and checkbox
            // the user used.
            return dad.DuplicateAssetChoice;
        }

        public LibraryChoice ShowCreateNewLibraryDialog(IEnumerable<LibraryMenuItem> libraryMenuItems)
        {
            CreateNewLibraryDlg dlg = new CreateNewLibraryDlg(libraryMenuItems);
            // The returned LibraryChoice has a null LibraryVM when the blank entry was kept.
            ReusableDialog.ShowModal(dlg);
            return dlg.NewLibraryChoice;
        }

        public LibraryChoice ShowImportToLibraryDialog(IEnumerable<AssetViewModel> userLibraryViewModels)
        {
            ImportToLibraryDialog importToLibraryDialog = new ImportToLibraryDialog(userLibraryViewModels);
            ReusableDialog.ShowModal(importToLibraryDialog);
            return importToLibraryDialog.ImportLibraryChoice;
        }

        public LibraryChoice ShowAddToLibraryDialog(IEnumerable<AssetViewModel> userLibraryViewModels, AssetViewModel selectedLibraryViewModel, string initialAssetName, bool showSizeButtons)
        {
            AddToLibraryDlg dlg = new AddToLibraryDlg(userLibraryViewModels, selectedLibraryViewModel, initialAssetName, showSizeButtons);
            ReusableDialog.ShowModal(dlg);
            return dlg.AddToLibraryChoice;
        }

        public LibraryChoice ShowRenameLibraryDialog(IEnumerable<string> existingUserLibraryNames, string libraryNameToChange)
        {
            RenameLibraryDialog dlg = new RenameLibraryDialog(existingUserLibraryNames, libraryNameToChange);
            ReusableDialog.ShowModal(dlg);
            return dlg.RenameLibraryChoice;
        }

        public void ShowGeneralLibraryCreationFailedErrorDialog()
        {
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Library_Creation_Fail, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void FailedFilesErrorDialog(List<string> failedFilesList, string messageBody)
        {
            // failedFilesList must not be null; when it is empty, no dialog is shown.
            if (!failedFilesList.Any())
            {
                return;
            }

            // For files a.mp4 and b.png the result is a newline, then each name quoted on its own
            // line, so the list starts below the message text.
            string fileString = NeverTranslateClass.NeverTranslate("\n");
            foreach (string fileName in failedFilesList)
            {
                fileString += NeverTranslateClass.NeverTranslate("\n\"" + fileName + "\"");
            }

            // messageBody must hold a {0} placeholder for the file list; any higher placeholder
            // index makes string.Format throw FormatException.
            messageBody = string.Format(messageBody, fileString);
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), messageBody, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void ShowCopyingAssetErrorDialog()
        {
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Library_Copying_Assets_Fail, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void ShowLibraryImportErrorDialog(string message)
        {
            // message is shown as given, unlike FailedFilesErrorDialog's body, which is formatted
            // first.
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), message, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public void ShowFolderCreationErrorDialog()
        {
            MessageBoxContent content = new MessageBoxContent(string.Format(Resources.IDS_Camtasia_Library, "Camtasia"), Resources.IDS_Folder_Creation_Fail, WPFCommonFiles.DataTypes.MessageBoxContentImage.Error);
            ReusableDialog.ShowModal(content);
        }

        public bool ShowDeleteLibraryConfirmation(string libraryName)
        {
            // The resource takes the library name as {0} and the fixed name literal as {1}.
            string content = string.Format(Resources.IDS_Library_Deletion_Confirmation, libraryName, "Camtasia");
            LibraryConfirmationDialog dlg = new LibraryConfirmationDialog(content, Resources.IDS_Delete);
            // Returns whatever ShowModal reports for the Delete-or-Cancel dialog.
            return ReusableDialog.ShowModal(dlg);
        }

        public bool ShowDeleteAssetConfirmation()
        {
            LibraryConfirmationDialog dlg = new LibraryConfirmationDialog(Resources.IDS_Library_Remove_Assets, Resources.IDS_Delete);
            return ReusableDialog.ShowModal(dlg);
        }

        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;

        public LibraryDialogDisplayer(ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder)
        {
            // A null builder fails here rather than later, when the open-file dialog is shown.
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
        }

        public string[] ShowOpenFileDialog(string initialDirectory)
        {
            const SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories allowedFileCategories =
                SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.SupportedLibraryFiles;

            // Filters to the supported library file categories with no extra extensions added.
            var fileExtensionFilter =
                _supportedFileExtensionFilterBuilder.BuildFileExtensionFilter(allowedFileCategories, Enumerable.Empty<string>());

            var fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = Directory.Exists(initialDirectory) ? initialDirectory : String.Empty,
                Multiselect = true,
                Filter = fileExtensionFilter,
                FilterIndex = 0
            };

            // The ShowDialog result is ignored; on cancel FileNames is an empty array, so callers
            // get no paths.
            fileDialog.ShowDialog();
            return fileDialog.FileNames;
        }
    }
}
