/*
 * Runs the export of one queued batch item and opens the batch dialog. ExportBatchItemAsync marks
 * the item as in process and renders into a temporary file. It then moves that file to the item's
 * output path and reports progress back to the item along the way. SmartPlayer presets also get an
 * output folder, production start and post-production steps, and optionally a zip. The project is
 * created on a thread-pool task and given the trial watermark before an exporter is built for the
 * preset's file type. Cancellation and failures inside the export become a Canceled or Error
 * status on the item instead of being thrown.
 */
using InteropDependencies.Production;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.Production.Exceptions;
using WPFSharedFiles.Dialogs;
using ObsaDex.Luma;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemWrapper.IO;
using WPFCommonFiles.Wrappers;
using FeatureSwitching;

namespace WPFCamtasia.Batch
{
    public class BatchExporterService : IBatchExporterService
    {
        private readonly ITrialWatermarkService _trialWatermarkService;
        private readonly IProjectInternalCreator _projectInternalCreator;
        private readonly IRenderOptionsProvider _renderOptionsProvider;
        private readonly IPostProductionGate _postProductionGate;
        private readonly IExporterFileManager _exporterFileManager;
        private readonly IReusableDialogFactory _dialogFactory;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IFileZipper _fileZipper;
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;
        /// <summary>
        /// Replaced by a new dialog on every ShowBatchDialog call and null before the first one, so
        /// BatchWindow may return null.
        /// </summary>
        private BatchDialog _batchDialog;

        public BatchExporterService(ITrialWatermarkService trialWatermarkService,
            IProjectInternalCreator projectInternalCreator,
            IRenderOptionsProvider renderOptionsProvider,
            IPostProductionGate postProductionGate,
            IFileZipper fileZipper,
            IHardDriveStorage hardDriveStorage,
            IReusableDialogFactory dialogFactory,
            IReusableDialogWrapper reusableDialogWrapper,
            ICamtasiaFeatureManager camtasiaFeatureManager,
            IExporterFileManager exporterFileManager)
        {
            _trialWatermarkService = trialWatermarkService ?? throw new ArgumentNullException(nameof(trialWatermarkService));
            _projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
            _renderOptionsProvider = renderOptionsProvider ?? throw new ArgumentNullException(nameof(renderOptionsProvider));
            _postProductionGate = postProductionGate ?? throw new ArgumentNullException(nameof(postProductionGate));
            _fileZipper = fileZipper ?? throw new ArgumentNullException(nameof(fileZipper));
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _exporterFileManager = exporterFileManager ?? throw new ArgumentNullException(nameof(exporterFileManager));
            _dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
        }

        public void ShowBatchDialog()
        {
            // A fresh dialog is created on each call and kept in the field so that BatchWindow can
            // hand its window to child dialogs, such as the folder picker.
            _batchDialog = _dialogFactory.Create<BatchDialog>();
            // With the feature switch on, the dialog is shown without blocking and the method
            // returns at once; otherwise it goes through ShowReusableDialog.
            if (_camtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchNames.ModernBatchExportNonBlocking))
            {
                _reusableDialogWrapper.ShowReusableDialogNonModal(_batchDialog);
                return;
            }

            _reusableDialogWrapper.ShowReusableDialog(_batchDialog as ReusableDialogContent);
        }

        public Window BatchWindow => _batchDialog?.Window;

        public async Task<ExportStatus> ExportBatchItemAsync(BatchItemViewModel batchItem, CancellationToken cancellationToken)
        {
            // Setting Status notifies the item's dependent properties and refreshes the batch
            // buttons before any work starts.
            batchItem.Status = BatchStatus.InProcess;
            batchItem.ExporterProgress = 0;
            // The temp directory and file are created before the try, so an exception here reaches
            // the caller and the item's status is left as InProcess.
            var tempProductionDirectory = _exporterFileManager.CreateTempBatchDirectory();
            var tempFilePath = _exporterFileManager.CreateTempProductionFile(tempProductionDirectory, batchItem.Extension);

            ExportStatus exportStatus;

            try
            {
                // SmartPlayer output needs its target folder to exist and the production gate
                // started before the project is rendered; other preset types skip both steps.
                if (batchItem.SelectedPreset.Type == ExporterFileType.SmartPlayer)
                {
                    _exporterFileManager.CreateExporterFolder(batchItem.OutputLocation);
                    _postProductionGate.StartProduction(null, batchItem.SourceFilePath);
                }

                // The three using blocks dispose the wrapper, then the exporter, then the project,
                // in reverse order, whether or not the export succeeds.
                using (var project = await GenerateBatchProjectAsync(batchItem.SourceFilePath, tempProductionDirectory, cancellationToken))
                using (var exporter = CreateExporter(project, batchItem, tempFilePath))
                using (var exporterWithProgress = new ExporterWithProgress(exporter))
                {

                    // Progress<T> posts each report to the synchronization context that was
                    // current when it was constructed, so progress updates reach the bound item on
                    // that context.
                    var progress = new Progress<ExportStatus>(handler => { batchItem.ExporterProgress = handler.Progress; });
                    exportStatus = await exporterWithProgress.StartAsync(progress, cancellationToken);
                    // Only a Finished result moves the output. Any other returned status leaves
                    // the rendered file in the temp location and falls through to the status
                    // mapping below.
                    if (exportStatus.Status == ExportStatusEnum.Finished)
                    {
                        var filemoved = _hardDriveStorage.MoveFileWithReplace(tempFilePath, batchItem.OutputFilePath);
                        // A failed move throws inside the try, so the general catch turns it into
                        // an Error status that carries this message.
                        if (!filemoved)
                        {
                            throw new ProductionException(NeverTranslateClass.NeverTranslate($"Cannot move file from {tempFilePath} to {batchItem.OutputFilePath}"));
                        }

                        if (batchItem.SelectedPreset.Type == ExporterFileType.SmartPlayer)
                        {
                            var smartPlayerOptions = BatchExporterHelper.CreateSmartPlayerOptions(
                                batchItem.SelectedPreset, 
                                (project.CanvasWidth, project.CanvasHeight), 
                                tempFilePath, 
                                batchItem.OutputFilePath);
                            _postProductionGate.PostProduction(smartPlayerOptions);

                            // The zip name is OutputFilePath with its extension changed to .zip,
                            // and it is built from the whole OutputLocation directory.
                            if (smartPlayerOptions.UseScorm)
                            {
                                var targetZipName = Path.ChangeExtension(batchItem.OutputFilePath, NeverTranslateClass.NeverTranslate(".zip"));
                                await _fileZipper.CreateFromDirectoryAsync(new DirectoryInfoWrap(batchItem.OutputLocation), targetZipName);
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                exportStatus = new ExportStatus { Status = ExportStatusEnum.Canceled };
            }
            catch (Exception e)
            {
                exportStatus = new ExportStatus { Status = ExportStatusEnum.Error, ErrorMessage = e.Message };
                
            }
            // Any status other than Canceled or Error maps to Finished. For example, a Finished
            // export gives BatchStatus.Finished.
            batchItem.Status = exportStatus.Status switch
            {
                ExportStatusEnum.Canceled => BatchStatus.Canceled,
                ExportStatusEnum.Error => BatchStatus.Error,
                _ => BatchStatus.Finished
            };
            // The error text is copied even on success, so a new result replaces any earlier
            // message on the item.
            batchItem.ErrorText = exportStatus.ErrorMessage;
            return exportStatus;
        }

        /// <summary>
        /// Picks the exporter by preset type: Gif and Audio get their own exporters, and every
        /// other type, including SmartPlayer, renders to MP4. Only the GIF and MP4 paths take
        /// render options, and each sets their caption flag from the preset first.
        /// </summary>
        private IExporter CreateExporter(ProjectInternal project, BatchItemViewModel batchItem,  string tempOutputFile)
        {
            var renderOptions = _renderOptionsProvider.CurrentRenderOptions();
            var fileType = batchItem.SelectedPreset.Type;
            switch (fileType)
            {
                case ExporterFileType.Gif:
                    var gifSettings = BatchExporterHelper.CreateGIFExporterSettings(batchItem.SelectedPreset, (project.CanvasWidth, project.CanvasHeight));
                    renderOptions.ShouldRenderCaptions = BatchExporterHelper.ShouldRenderCaptions(batchItem.SelectedPreset);
                    return new GIFExporter(project, tempOutputFile, gifSettings, renderOptions);

                case ExporterFileType.Audio:
                    var m4aSettings = BatchExporterHelper.CreateM4AExporterSettings(batchItem.SelectedPreset);
                    return new M4AExporter(project, tempOutputFile, m4aSettings);
                default:
                    var mp4Settings = BatchExporterHelper.CreateMP4ExporterSettings(batchItem.SelectedPreset, (project.CanvasWidth, project.CanvasHeight));
                    renderOptions.ShouldRenderCaptions = BatchExporterHelper.ShouldRenderCaptions(batchItem.SelectedPreset);
                    return new MP4Exporter(project, tempOutputFile, mp4Settings, renderOptions);
            }
        }

        private async Task<ProjectInternal> GenerateBatchProjectAsync(string projectPath, string tempFolder,
            CancellationToken cancellationToken)
        {
            // The cancellation token only stops the task from starting; once Create is running it
            // is not interrupted by the token.
            var projectInternal = await Task.Run(() => _projectInternalCreator.Create(projectPath, false), cancellationToken);
            // A null project becomes a ProjectCreationFailedException, which the caller's catch
            // reports as an Error status with this message.
            if (projectInternal == null)
            {
                throw new ProjectCreationFailedException(NeverTranslateClass.NeverTranslate("Unable to create project for production"));
            }

            // The watermark is applied with the temp production folder passed in, before the
            // exporter ever sees the project.
            _trialWatermarkService.AddTrialWatermarkToProject(projectInternal, tempFolder);
            return projectInternal;
        }
    }
}
