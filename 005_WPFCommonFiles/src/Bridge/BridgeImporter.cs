/*
 * Asks the user to pick one video file through an open-file dialog that starts in the most
 * recently used import folder. It returns the chosen path, or an empty string on cancel. After a
 * successful pick, it saves the file's folder back to the editor config so the next prompt opens
 * there. All collaborators are injected through the constructor.
 */
using System;
using System.IO;
using System.Linq;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using SystemWrapper.IO;
using WPFCommonFiles.DataTypes;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Bridge
{
    public interface IBridgeImporter
    {
        /// <summary>
        /// Prompt the user to select a file to import
        /// </summary>
        /// <returns>Path of the file to import, or string.Empty if the user cancelled</returns>
        string PromptForFile();
    }

    public class BridgeImporter : IBridgeImporter
    {
        private readonly IEditorConfig _editorConfig;
        private readonly IOpenFileDialogWrapper _openFileDialog;
        private readonly IPath _path;
        private readonly ISupportedFileExtensionChecker _fileExtensionChecker;
        private readonly ISupportedFileExtensionFilterBuilder _fileExtensionFilterBuilder;

        public BridgeImporter(IEditorConfig editorConfig,
            IOpenFileDialogWrapper openFileDialog,
            IPath path,
            ISupportedFileExtensionChecker fileExtensionChecker,
            ISupportedFileExtensionFilterBuilder fileExtensionFilterBuilder)
        {
            // Each dependency is required, so a null argument fails here with
            // ArgumentNullException instead of later inside PromptForFile.
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _openFileDialog = openFileDialog ?? throw new ArgumentNullException(nameof(openFileDialog));
            _path = path ?? throw new ArgumentNullException(nameof(path));
            _fileExtensionChecker = fileExtensionChecker ?? throw new ArgumentNullException(nameof(fileExtensionChecker));
            _fileExtensionFilterBuilder = fileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(fileExtensionFilterBuilder));
        }

        public string PromptForFile()
        {
            // The remembered folder is read before the dialog exists so it can seed the dialog's
            // starting directory.
            var importPath = _editorConfig.GeneralConfig.MRUImportPath;

            _openFileDialog.CreateFileDialog();
            _openFileDialog.SetInitialDirectory(_path, new DirectoryWrap(), importPath);

            _openFileDialog.Multiselect = false;
            // Only the Video category is offered, and the empty sequence adds no extra extensions
            // to the filter.
            var suppordedFIleCategories = SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Video;
            _openFileDialog.Filter = _fileExtensionFilterBuilder.BuildFileExtensionFilter(suppordedFIleCategories, Enumerable.Empty<string>());
            _openFileDialog.FilterIndex = 0;

            var dialogResult = _openFileDialog.ShowDialog();

            // On cancel the remembered import folder is left untouched, so the next prompt still
            // opens in the previous location.
            if (!dialogResult)
            {
                return string.Empty;
            }

            var fileName = _openFileDialog.FileName;

            // Only the folder is stored, not the file: picking Clips/a.mp4 records Clips as the
            // next starting directory.
            _editorConfig.GeneralConfig.MRUImportPath = _path.GetDirectoryName(fileName);
            return fileName;
        }
    }
}
