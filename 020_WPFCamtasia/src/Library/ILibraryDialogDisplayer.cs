/*
 * Dialog calls the library code uses to report failures, ask for confirmation and collect choices.
 * The error dialogs return nothing, the two delete confirmations return a bool, the naming and
 * library prompts return a DuplicateAssetChoice or a LibraryChoice, and the open-file prompt
 * returns a string array.
 */
using System.Collections.Generic;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibraryDialogDisplayer
    {
        void ShowGeneralRenameFailedErrorDialog();
        void ShowLibraryRenameFailedErrorDialog();
        void ShowMaxPathErrorDialog();
        void ShowFolderCreationErrorDialog();
        DuplicateAssetChoice ShowDuplicateAssetDialog(string srcItemName, bool destIsAsset);
        LibraryChoice ShowCreateNewLibraryDialog(IEnumerable<LibraryMenuItem> libraryMenuItems);
        LibraryChoice ShowImportToLibraryDialog(IEnumerable<AssetViewModel> userLibraryViewModels);
        /// <summary>
        /// initialAssetName defaults to null and showSizeButtons defaults to false, so callers may
        /// leave out both.
        /// </summary>
        LibraryChoice ShowAddToLibraryDialog(IEnumerable<AssetViewModel> userLibraryViewModels, AssetViewModel selectedLibraryViewModel, string initialAssetName = null, bool showSizeButtons = false);
        LibraryChoice ShowRenameLibraryDialog(IEnumerable<string> existingUserLibraryNames, string libraryNameToChange);
        string[] ShowOpenFileDialog(string initialDirectory);

        void ShowGeneralLibraryCreationFailedErrorDialog();
        void FailedFilesErrorDialog(List<string> failedFilesList, string messageBody);
        void ShowCopyingAssetErrorDialog();
        void ShowLibraryImportErrorDialog(string message);
        bool ShowDeleteLibraryConfirmation(string libraryName);
        bool ShowDeleteAssetConfirmation();
    }
}
