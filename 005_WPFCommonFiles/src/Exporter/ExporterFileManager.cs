/*
 * Prepares and checks export destinations on disk, asking the user through modal dialogs when a
 * choice is needed. ValidateFile rejects a blank file name and then branches: a plain file export
 * checks path lengths and asks before replacing an existing file, while a smart-player export also
 * checks the lengths of extra files placed beside the output and asks before writing into an
 * existing folder. Temp directories get a Guid suffix so each call has its own name, and
 * MoveFileWithRetry repeats a replacing move for as long as the user picks Retry.
 */
using System;
using System.IO;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Storage;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterFileManager : IExporterFileManager
    {
        /// <summary>
        /// Relative path under the destination folder whose full length must also pass the length
        /// check in smart-player validation.
        /// </summary>
        private const string _longestSmartPlayerFile = @"skins\remix\obsadex-smart-player.min.css";
        /// <summary>
        /// Suffix added to the bare output name to build one more file whose path length is
        /// checked.
        /// </summary>
        private const string _smartPlayerFirstFrameFile = "_First_Frame.png";

        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;

        public ExporterFileManager(IHardDriveStorage hardDriveStorage, IReusableDialogWrapper reusableDialogWrapper, ITempDirectoryStorageManager tempDirectoryStorageManager)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
        }

        /// <summary>
        /// Only builds a path string inside directory; nothing is created on disk.
        /// </summary>
        public string CreateTempProductionFile(string directory, string extension)
        {
            return Path.Combine(directory, Path.ChangeExtension(NeverTranslateClass.NeverTranslate("temp"), extension));
        }

        public string CreateTempProductionDirectory()
        {
            // The Guid makes each directory name unique, so repeated exports don't share a folder.
            return _tempDirectoryStorageManager.CreateDirectory(NeverTranslateClass.NeverTranslate("CamtasiaExport_") + Guid.NewGuid(), true);
        }

        public string CreateTempBatchDirectory()
        {
            return _tempDirectoryStorageManager.CreateDirectory(NeverTranslateClass.NeverTranslate("CamtasiaBatch_") + Guid.NewGuid(), true);
        }

        public void DeleteTempDirectory(string directory)
        {
            _tempDirectoryStorageManager.DeleteDirectory(directory);
        }

        /// <summary>
        /// A failed move shows a Retry/Cancel prompt naming the destination, and the loop ends when
        /// the user cancels. The result reports whether the file was finally moved; a first-try
        /// success shows no dialog.
        /// </summary>
        public bool MoveFileWithRetry(string oldPath, string newPath)
        {
            var retry = false;
            bool moved;
            do
            {
                moved = _hardDriveStorage.MoveFileWithReplace(oldPath, newPath);
                if (!moved)
                {
                    retry = _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, string.Format(Resources.IDS_Exporter_File_In_Use, newPath), Resources.IDS_Retry, Resources.IDS_Cancel, MessageBoxContentImage.Warning);
                }
            }
            while (!moved && retry);
            return moved;
        }

        /// <summary>
        /// Returns true when no file would be overwritten; otherwise the user's Replace/Cancel
        /// answer decides.
        /// </summary>
        private bool PromptOverwriteFile(string filePath)
        {
            if (_hardDriveStorage.FileExist(filePath))
            {
                var replaceFile = string.Format(Resources.IDS_Exporter_Overwrite_File, filePath);
                return _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, replaceFile, Resources.IDS_Replace, Resources.IDS_Cancel, MessageBoxContentImage.Warning);
            }
            return true;
        }

        public bool ValidateFile(string directory, string fileName, bool isExportToSmartPlayer)
        {
            // Names such as ".mp4" or "   .gif" have a blank part before the extension and are
            // refused with an error before any path checks.
            if (string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(fileName)))
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, Resources.IDS_Exporter_Blank_Filename, MessageBoxContentImage.Error);
                return false;
            }

            if (!isExportToSmartPlayer)
            {
                return ValidateForNonSmartPlayer(directory, fileName);
            }
            return ValidateForSmartPlayer(directory, fileName);
        }

        private bool ValidateForNonSmartPlayer(string directory, string fileName)
        {
            // The folder and the full file path must both pass the storage length checks; a path
            // that is too long stops validation before the overwrite prompt.
            if (_hardDriveStorage.IsDirectoryPathTooLong(directory) || _hardDriveStorage.IsFilePathTooLong(Path.Combine(directory, fileName)))
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, Resources.IDS_Exporter_Error_Destination_Path_Too_Long_Message, MessageBoxContentImage.Error);
                return false;
            }

            if (!PromptOverwriteFile(Path.Combine(directory, fileName)))
            {
                return false;
            }

            return true;
        }

        private bool ValidateForSmartPlayer(string directory, string fileName)
        {
            // Built from the name without its extension, e.g. "demo.mp4" gives
            // "demo_First_Frame.png", so its length can be checked in the same folder.
            string firstFrameFileName = Path.GetFileNameWithoutExtension(fileName) + _smartPlayerFirstFrameFile;
            if (_hardDriveStorage.IsDirectoryPathTooLong(directory) ||
                _hardDriveStorage.IsFilePathTooLong(Path.Combine(directory, fileName)) ||
                _hardDriveStorage.IsFilePathTooLong(Path.Combine(directory, _longestSmartPlayerFile)) ||
                _hardDriveStorage.IsFilePathTooLong(Path.Combine(directory, firstFrameFileName)))
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, Resources.IDS_Exporter_Error_Destination_Path_Too_Long_Message, MessageBoxContentImage.Error);
                return false;
            }

            // This branch checks the folder, not the file: an existing destination folder brings
            // up a Continue/Cancel prompt, and PromptOverwriteFile is not used.
            if (_hardDriveStorage.DirectoryExist(directory))
            {
                var replaceFileOrFolder = string.Format(Resources.IDS_Exporter_Overwrite_Folder, directory);
                return _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, replaceFileOrFolder, Resources.IDS_Continue, Resources.IDS_Cancel, MessageBoxContentImage.Warning);
            }

            return true;
        }

        /// <summary>
        /// Deletes and re-creates an existing folder, so files left from an earlier export are
        /// removed.
        /// </summary>
        public void CreateExporterFolder(string exporterFolder)
        {
            if (_hardDriveStorage.DirectoryExist(exporterFolder))
            {
                _hardDriveStorage.DeleteDirectory(exporterFolder);
            }
            _hardDriveStorage.CreateNewFolder(exporterFolder);
        }

        /// <summary>
        /// Any exception from the delete is caught and discarded, so the caller never sees a failed
        /// cleanup.
        /// </summary>
        public void DeleteExporterFolderNoException(string exporterFolder)
        {
            try
            {
                _hardDriveStorage.DeleteDirectory(exporterFolder);
            }
            catch
            {
            }
        }
    }
}
