/*
 * Imports media files into the media bin, either from a multiselect open-file dialog run by a
 * command or from paths passed in directly. Each import ends the active tool and lets the
 * PowerPoint handler rewrite the file list. It then adds files not already in the source bin,
 * records analytics, raises MediaImported and switches to edit mode. The dialog path also saves
 * the folder of the first chosen file as the next initial directory. The returned sequence holds
 * the files from the rewritten list that the bin reports as present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using SharedManagedTypes.SupportedFileExtensions;
using InteropDependencies.MediaBin;
using WPFCamtasia.ImportPowerPoint;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.MediaBin;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Analytics;
using InteropDependencies;
using InteropDependencies.Analytics;
using WPFSharedFiles.Dialogs;
using WPFCommonViewModel.Command;
using SystemInterface.IO;
using SystemWrapper.IO;
using IAnalyticsGate = InteropDependencies.Analytics.IAnalyticsGate;
using ToolMode = InteropDependencies.ToolMode;
using IImportPowerPointFileHandler = WPFCamtasia.ImportPowerPoint.IImportPowerPointFileHandler;

namespace WPFCamtasia.MediaBin
{
    using IToolSwitcher = WPFCommonFiles.Interfaces.IToolSwitcher;

    public class MediaImporter : IMediaImporter
    {
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IEditorConfig _editorConfig;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IImportPowerPointFileHandler _importPowerPointFileHandler;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;
        private readonly IAnalyticsGate _analyticsGate;

        private ICommand _importMediaFromFileCommand;

        public event EventHandler<MediaImportedEventArgs> MediaImported;

        public MediaImporter(
            IToolSwitcher toolSwitcher,
            IEditorConfig editorConfig,
            IOpenFileDialogWrapper openFileDialogWrapper,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
            IMediaBinGate mediaBinGate,
            IImportPowerPointFileHandler importPowerPointFileHandler,
            IImportedAnalyticsEventTracker importedAnalyticsEventTracker,
            IAnalyticsGate analyticsGate)
        {
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _importPowerPointFileHandler = importPowerPointFileHandler ?? throw new ArgumentNullException(nameof(importPowerPointFileHandler));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public bool CanImportFile(string filePath)
        {
            // The path is lowercased before its extension is taken, so the checker only sees
            // lowercase extensions; a null path yields a null extension.
            var extension = Path.GetExtension(filePath?.ToLower());
            return _supportedFileExtensionChecker.IsExtensionSupported(extension);
        }

        private IEnumerable<string> ImportMediaFromFile(ImportOrigin? importOrigin)
        {
            // The last import folder is read first so it can seed the dialog's starting directory.
            var mruImportPath = _editorConfig.GeneralConfig.MRUImportPath;

            // A fresh dialog is created on each run and configured before it is shown.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), mruImportPath);
            _openFileDialogWrapper.Multiselect = true;
            _openFileDialogWrapper.Filter = _supportedFileExtensionFilterBuilder.BuildFileExtensionFilter(Enumerable.Empty<string>());
            _openFileDialogWrapper.FilterIndex = 0;

            // A cancelled dialog or an empty selection returns an empty sequence without ending
            // the tool, touching the bin or saving a folder.
            if (!_openFileDialogWrapper.ShowDialog() || _openFileDialogWrapper.FileNames.Length == 0)
            {
                return Enumerable.Empty<string>();
            }

            // Only the first file's folder is remembered, so picking C:\clips\a.mp4 and
            // C:\clips\b.mp4 stores C:\clips.
            _editorConfig.GeneralConfig.MRUImportPath = Path.GetDirectoryName(_openFileDialogWrapper.FileNames[0]);

            // A null origin throws on Value here, and by then the folder has already been saved;
            // dialog imports are always tagged as coming from the desktop app.
            return ImportFiles(_openFileDialogWrapper.FileNames, importOrigin.Value, ImportSource.DesktopStudio);
        }

        public IEnumerable<string> ImportFiles(IEnumerable<string> files, ImportOrigin importOrigin, ImportSource importSource)
        {
            // The active tool is ended before the bin changes.
            _toolSwitcher.EndCurrentTool();

            // The input is copied to an array because the PowerPoint handler takes it by ref and
            // may replace it. Later, the bin uses this array while analytics and the event still
            // see the original `files`.
            var filesArray = files.ToArray();
            _importPowerPointFileHandler.HandleFiles(ref filesArray);

            // Files already in the source bin are skipped, so re-importing the same selection adds
            // an empty array.
            _mediaBinGate.AddMediaToBin(filesArray.Where(w => !_mediaBinGate.IsFileInSourceBin(w)).ToArray()); 
            _importedAnalyticsEventTracker.ImportedMedia(files);
            // Remote-camera imports skip the analytics gate but are still counted by the
            // imported-media tracker above.
            if (importOrigin != ImportOrigin.Remotecam)
            {
                _analyticsGate.TrackImportedMedia(files, importOrigin, importSource);
            }
            MediaImported?.Invoke(this, new MediaImportedEventArgs(files));

            _toolSwitcher.ShowToolMode(ToolMode.Edit, ToolModeChangeRequest.ModeToGroup);

            // The query is lazy, so bin membership is checked only when the caller enumerates it.
            // It also includes files that were skipped because they were already in the bin.
            return filesArray.Where(file => _mediaBinGate.IsFileInSourceBin(file));
        }

        /// <summary>
        /// The command is built on first access and cached. It can always execute, and it discards
        /// the list of imported paths.
        /// </summary>
        public ICommand ImportMediaFromFileCommand =>
            _importMediaFromFileCommand ??
            (_importMediaFromFileCommand = new ActionCommand<ImportOrigin?>(importOrigin => ImportMediaFromFile(importOrigin),
                importOrigin => true));

        /// <summary>
        /// The file names and the success flag are ignored; every completion imports the paths with
        /// a media-bin origin and an onboarding source.
        /// </summary>
        public void ImportComplete(IEnumerable<string> filePaths, IEnumerable<string> fileName, bool successful)
        {
            ImportFiles(filePaths, ImportOrigin.MediaBin, ImportSource.Onboarding);
        }
    }
}
