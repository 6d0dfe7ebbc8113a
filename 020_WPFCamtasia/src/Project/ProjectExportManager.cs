/*
 * Runs project and template exports as zip archives behind a progress worker.
 * ProgressExportProjectAsZip creates a scratch directory, then hands it and the destination path
 * to the zipper inside a worker. It awaits that work and then removes the scratch directory.
 * ProgressExportTemplate wraps the same worker pattern around an existing template folder but does
 * not wait for it. Both attach failure and cancel handlers that delete whatever was written at the
 * destination, and a failure also shows a warning dialog naming the file.
 */
using System;
using System.IO;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Workers;

namespace WPFCamtasia.Project
{
    public class ProjectExportManager : IProjectExportManager
    {
        /// <summary>
        /// Collaborators supplied by the constructor, each checked for null there so later calls
        /// never need to guard them.
        /// </summary>
        private readonly IProjectZipper _projectZipper;
        private readonly IDirectory _directoryWrapper;
        private readonly IFile _fileWrapper;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;

        public ProjectExportManager(IProjectZipper projectZipper, IDirectory directoryWrapper, IFile fileWrapper, IReusableDialogWrapper reusableDialogWrapper,
            ITempDirectoryStorageManager tempDirectoryStorageManager, IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory)
        {
            _projectZipper = projectZipper ?? throw new ArgumentNullException(nameof(projectZipper));
            _directoryWrapper = directoryWrapper ?? throw new ArgumentNullException(nameof(directoryWrapper));
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ??
                                           throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ??
                                                 throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
        }

        public async void ProgressExportProjectAsZip(string filePath, bool includeAllMedia)
        {
            // The storage manager supplies a scratch path and the directory wrapper creates it,
            // giving the directory info the zipper works in while packaging.
            string temporaryProjectDirectory = _tempDirectoryStorageManager.CreateDirectory();
            IDirectoryInfo temporaryProjectDirectoryInfo = _directoryWrapper.CreateDirectory(temporaryProjectDirectory);

            IAsynchronousWorker worker = _progressAsynchronousWorkerFactory.Create();
            // Handlers are attached before the work starts, so a failure or cancel removes the
            // partly written destination file.
            worker.WorkFailed += (_, error) => { HandleExportError(filePath); };
            worker.WorkCanceled += (_, __) => { CleanupDestinationFile(filePath); };
            // The lambda defers the export until the worker runs it and reads worker.Progress at
            // that moment, so the zipper reports into this worker's progress.
            worker.AddWork(() => _projectZipper.ExportProjectAsync(
                temporaryProjectDirectoryInfo,
                filePath,
                includeAllMedia,
                worker.Progress), WPFElementsRes.Properties.Resources.IDS_Packaging_Project);
            await worker.DoWorkAsync(WPFElementsRes.Properties.Resources.IDS_Export_Project, false, false, false);

            // The temporary directory is deleted once the awaited work, and so the zipper, has
            // finished with it.
            _tempDirectoryStorageManager.DeleteDirectory(temporaryProjectDirectory);
        }

        public void ProgressExportTemplate(string templateFolder, string destinationFilePath)
        {
            IDirectoryInfo templateDirectoryInfo = _directoryWrapper.CreateDirectory(templateFolder);
            IAsynchronousWorker worker = _progressAsynchronousWorkerFactory.Create();
            worker.WorkFailed += (_, error) => { HandleExportError(destinationFilePath); };
            worker.WorkCanceled += (_, __) => { CleanupDestinationFile(destinationFilePath); };
            worker.AddWork(() => _projectZipper.ExportTemplateAsync(
                templateDirectoryInfo,
                destinationFilePath,
                worker.Progress), WPFElementsRes.Properties.Resources.IDS_Packaging_Template);
            // Not awaited: the method returns as soon as the work is started, and the template
            // folder is left as it is afterwards.
            worker.DoWorkAsync(WPFElementsRes.Properties.Resources.IDS_Export_Template, false, false, false);
        }

        private void HandleExportError(string filePath)
        {
            // Only the file name is shown, so 'D:\Exports\Demo.zip' is formatted into the message
            // as 'Demo.zip'.
            _reusableDialogWrapper.ShowModal("Camtasia Editor",
                string.Format(WPFElementsRes.Properties.Resources.IDS_Save_Zip_Error, Path.GetFileName(filePath)),
                MessageBoxContentImage.Warning);

            CleanupDestinationFile(filePath);
        }

        private void CleanupDestinationFile(string fileName)
        {
            // Checked first because a cancel or failure can occur before the zipper has created
            // the file.
            if (_fileWrapper.Exists(fileName))
                _fileWrapper.Delete(fileName);
        }
    }
}
