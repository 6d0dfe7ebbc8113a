/*
 * Copies LUT (.cube) files into the user LUT folder as one background batch with progress. The
 * files come either from an open-file dialog or from a drag-and-drop. Both public entry points
 * feed ImportFiles, which picks a destination name for each file, queues one copy job per file on
 * a progress worker and starts it without awaiting. The outcome is reported only through the
 * worker's events: success, failure and cancel each publish ImportLUTFilesFinishedEvent. Failure
 * also logs the exception and shows an error box, and success shows a confirmation only for
 * drag-and-drop. The dialog route also remembers the folder it used for next time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using SystemWrapper.IO;
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using Prism.Events;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFCommonFiles.Workers;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using SharedManagedTypes.Logging;
using WPFCommonFiles.DataTypes;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCommonFiles.LUTs
{
    public class LUTFileImporter : ILUTFileImporter
    {
        private readonly IFile _file;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        private readonly IErrorLogger _errorLogger;
        private readonly IEventAggregator _eventAggregator;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IEditorConfig _editorConfig;

        public LUTFileImporter(IFile file,
            IProgramInfoGate programInfoGate,
            IUniqueNameCreator uniqueNameCreator,
            IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory,
            IErrorLogger errorLogger,
            IEventAggregator eventAggregator,
            IReusableDialogWrapper reusableDialogWrapper,
            IOpenFileDialogWrapper openFileDialogWrapper,
            IEditorConfig editorConfig)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
        }

        public void ImportFilesWithImportDialog()
        {
            // This is the folder last used for LUT import, and the dialog opens there. It is
            // updated below only when the user confirms a selection.
            string previousDialogPath = _editorConfig.GeneralConfig.MRULUTImportPath;

            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), previousDialogPath);
            _openFileDialogWrapper.Multiselect = true;
            // Only files matching *.cube are offered, and that pattern is formatted into the
            // localized filter text.
            _openFileDialogWrapper.Filter = string.Format(Resources.IDS_LUT_Filter, "*.cube");
            _openFileDialogWrapper.FilterIndex = 0;

            // A canceled dialog returns before anything is saved or copied, so the remembered
            // folder stays unchanged.
            if (!_openFileDialogWrapper.ShowDialog())
            {
                return;
            }

            // An open-file dialog picks all its files from one folder, so the first file's
            // directory becomes the new remembered path.
            _editorConfig.GeneralConfig.MRULUTImportPath = Path.GetDirectoryName(_openFileDialogWrapper.FileNames[0]);

            ImportFiles(_openFileDialogWrapper.FileNames);
        }

        public void ImportFilesFromDragDrop(IEnumerable<string> sourceFilePaths)
        {
            // Drag-and-drop passes true, so a confirmation box appears after a successful batch.
            // The dialog route passes nothing and shows none.
            ImportFiles(sourceFilePaths, true);
        }

        private void ImportFiles(IEnumerable<string> sourceFilePaths, bool showConfirmation = false)
        {
            // Files are copied into the user LUT folder. The add-on LUT folder is handed to the
            // unique-name creator as its list of existing directories.
            var lutsUserFolder = _programInfoGate.GetLUTsUserFolder();
            var camtasiaLUTsFolder = _programInfoGate.GetCamtasiaAddOnLUTsFolder();
            var existingDirectories = new[] { camtasiaLUTsFolder };

            // Handlers are attached before any work is queued or started, so they are in place
            // before the worker can raise an outcome.
            var asynchronousWorker = _progressAsynchronousWorkerFactory.Create();
            // On failure the exception is logged and listeners are still told the import ended.
            // Then a modal error box is shown with the application name formatted into the
            // message.
            asynchronousWorker.WorkFailed += (_, eventArgs) =>
            {
                _errorLogger.LogException(eventArgs.Exception);
                _eventAggregator.GetEvent<ImportLUTFilesFinishedEvent>().Publish();
                _reusableDialogWrapper.ShowModal(Resources.IDS_LUT_Import_Dialog, string.Format(Resources.IDS_LUT_Import_Failed, "Camtasia Editor"), MessageBoxContentImage.Error);
            };

            // Cancel only publishes the finished event and shows no message box.
            asynchronousWorker.WorkCanceled += (_, __) =>
            {
                _eventAggregator.GetEvent<ImportLUTFilesFinishedEvent>().Publish();
            };

            asynchronousWorker.WorkSucceeded += (_, __) =>
            {
                _eventAggregator.GetEvent<ImportLUTFilesFinishedEvent>().Publish();
                // Only drag-and-drop imports show this information box. Dialog imports end after
                // the event.
                if (showConfirmation)
                {
                    _reusableDialogWrapper.ShowModal(Resources.IDS_LUT_Import_Dialog, string.Format(Resources.IDS_LUT_DragDrop_Confirmation, "Camtasia Editor"), MessageBoxContentImage.Information);
                }
            };

            // Destination names are fixed here, while queuing, before any copy runs. For example,
            // a dropped warm.cube targets warm.cube in the user LUT folder unless the unique-name
            // creator returns another name.
            foreach (var sourceFilePath in sourceFilePaths)
            {
                var fileName = Path.GetFileName(sourceFilePath);
                var destinationFilePath = _uniqueNameCreator.GetUniqueFileName(Path.Combine(lutsUserFolder, fileName), existingDirectories);

                // This local function captures this iteration's source and destination, which are
                // both declared inside the loop, so each queued job copies its own pair.
                async Task DoWork() => await _file.CopyAsync(sourceFilePath, destinationFilePath);

                // The job label is the destination name without its extension, so warm.cube is
                // listed as warm.
                asynchronousWorker.AddWork(DoWork, Path.GetFileNameWithoutExtension(destinationFilePath));
            }

            // The returned task is not awaited, so this method returns once the batch starts and
            // results arrive only through the handlers above.
            asynchronousWorker.DoWorkAsync(Resources.IDS_LUT_Import_Dialog);
        }
    }
}
