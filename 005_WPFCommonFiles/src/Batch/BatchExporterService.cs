/*
 * Exports one batch item by building a project from its source file off the UI thread, cutting it
 * into time ranges, running a fresh exporter per range into a shared temp file and moving each
 * finished file to its destination. The ranges come from markers when multiple files are produced,
 * otherwise one range covers the whole project. When every range completes, it runs Smart Player
 * post-processing and records export analytics. Cancellation and errors become the returned status
 * and the item's status rather than propagating. It also opens, or brings back, a single non-modal
 * batch dialog whose window is exposed through BatchWindow.
 */
using InteropDependencies.Production;
using NeverTranslateNS;
using SharedManagedTypes.Zip;
using SharedManagedTypes.IOHelpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ObsaDex.Luma;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.SmartPlayer;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.Production.Exceptions;
using WPFSharedFiles.Dialogs;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Batch
{
	public class BatchExporterService : IBatchExporterService
	{
		private readonly ITrialWatermarkService _trialWatermarkService;
		private readonly IProjectInternalCreator _projectInternalCreator;
		private readonly IFileTypeExporterFactory _fileTypeExporterFactory;
		private readonly IPostProductionGate _postProductionGate;
		private readonly IExporterFileManager _exporterFileManager;
		private readonly IReusableDialogFactory _dialogFactory;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IErrorLogger _errorLogger;
		private readonly IExporterGate _exporterGate;
		private readonly IFileZipper _fileZipper;
		private readonly IHardDriveStorage _hardDriveStorage;
		private readonly IBatchAnalyticsEventTracker _batchAnalyticsEventTracker;
		private readonly IExporterAnalyticsEventTracker _exporterAnalyticsEventTracker;
		private readonly IProductionOriginInfo _productionOriginInfo;
		/// <summary>
		/// Holds the most recently created dialog; BatchWindow reads its Window, and
		/// ShowBatchDialog reuses it while that Window is non-null.
		/// </summary>
		private BatchDialog _batchDialog;

		/// <summary>
		/// Every dependency is required; a null argument throws ArgumentNullException naming that
		/// parameter.
		/// </summary>
		public BatchExporterService(
			ITrialWatermarkService trialWatermarkService,
			IProjectInternalCreator projectInternalCreator,
			IFileTypeExporterFactory fileTypeExporterFactory,
			IPostProductionGate postProductionGate,
			IFileZipper fileZipper,
			IHardDriveStorage hardDriveStorage,
			IReusableDialogFactory dialogFactory,
			IReusableDialogWrapper reusableDialogWrapper,
			IExporterFileManager exporterFileManager,
			IErrorLogger errorLogger,
			IExporterGate exporterGate,
			IBatchAnalyticsEventTracker batchAnalyticsEventTracker,
			IExporterAnalyticsEventTracker exporterAnalyticsEventTracker,
			IProductionOriginInfo productionOriginInfo)
		{
			_trialWatermarkService = trialWatermarkService ?? throw new ArgumentNullException(nameof(trialWatermarkService));
			_projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
			_fileTypeExporterFactory = fileTypeExporterFactory ?? throw new ArgumentNullException(nameof(fileTypeExporterFactory));
			_postProductionGate = postProductionGate ?? throw new ArgumentNullException(nameof(postProductionGate));
			_fileZipper = fileZipper ?? throw new ArgumentNullException(nameof(fileZipper));
			_hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
			_exporterFileManager = exporterFileManager ?? throw new ArgumentNullException(nameof(exporterFileManager));
			_dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
			_exporterGate = exporterGate ?? throw new ArgumentNullException(nameof(exporterGate));
			_batchAnalyticsEventTracker = batchAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(batchAnalyticsEventTracker));
			_exporterAnalyticsEventTracker = exporterAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exporterAnalyticsEventTracker));
			_productionOriginInfo = productionOriginInfo ?? throw new ArgumentNullException(nameof(productionOriginInfo));
		}

		public void ShowBatchDialog()
		{
			// An existing window is restored and activated instead of creating a second dialog, so
			// the WindowDisplayed event is recorded only for newly created dialogs.
			if (BatchWindow != null)
			{
				BatchWindow.WindowState = WindowState.Normal;
				BatchWindow.Activate();
				return;
			}

			_batchDialog = _dialogFactory.Create<BatchDialog>();
			_batchAnalyticsEventTracker.WindowDisplayed();

			_reusableDialogWrapper.ShowReusableDialogNonModal(_batchDialog);
		}

		public Window BatchWindow => _batchDialog?.Window;

		public async Task<ExportStatus> ExportBatchItemAsync(BatchItemViewModel batchItem, CancellationToken cancellationToken)
		{
			// The temp directory and temp file are created before the try block, so an exception
			// from either reaches the caller instead of becoming a Failed status.
			batchItem.Status = BatchStatus.InProcess;
			batchItem.ExporterProgress = 0;
			var exportStatus = new ExportStatus();

			var tempFolder = _exporterFileManager.CreateTempBatchDirectory();
			var tempFilePath = _exporterFileManager.CreateTempProductionFile(tempFolder, batchItem.Extension);

			try
			{
				// If exporting multiple files, we'll create new folder to store all of the exporter content
				if (batchItem.ExportToFolder)
				{
					_exporterFileManager.CreateExporterFolder(batchItem.OutputLocation);
				}

				// For Smart Player, production is started with either the .tscproj itself or a
				// project generated from the media file; CreateProject generates its own project
				// separately for media sources.
				if (batchItem.SelectedPreset.Type == ExporterFileType.MP4SmartPlayer)
				{
					var projectPath = Path.GetExtension(batchItem.SourceFilePath) == ".tscproj"
						? batchItem.SourceFilePath
						: _exporterGate.GenerateMediaProject(batchItem.SourceFilePath);

					_postProductionGate.StartProduction(null, projectPath);
				}

				// The project is disposed only after every range, the post-processing and the
				// analytics have finished.
				using (var project = await GenerateBatchProjectAsync(batchItem.SourceFilePath, tempFolder, cancellationToken))
				{
					var exportRanges = CreateExporterTimeRange(batchItem, project);

					// For each export range, export the project
					for (var index = 0; index < exportRanges.Count; index++)
					{
						// Each range gets its own exporter writing to the same tempFilePath, so
						// each completed file must be moved away before the next range reuses that
						// path.
						using (var exporter = _fileTypeExporterFactory.CreateExporter(project, batchItem.SelectedPreset, tempFilePath))
						{
							exporter.SetRangeToExport(exportRanges[index].Item1, exportRanges[index].Item2);

							using (var exporterWithProgress = new ExporterWithProgress(exporter))
							{
								double numberFiles = exportRanges.Count;

								// Overall progress spreads ranges evenly: with 3 ranges, 50
								// percent of the second range (index 1) gives (50 + 100) / 3 = 50.
								var progress = new Progress<ExportStatus>(handler =>
								{
									// Progress is from 0-100. Need to offset the progress by index to show overall export progress
									batchItem.ExporterProgress = (int)((handler.Progress + (index * 100)) / numberFiles);
								});

								exportStatus = await exporterWithProgress.StartAsync(progress, cancellationToken);

								// Handle multiple file saving
								if (exportStatus.Status == ExportStatusEnum.Complete)
								{
									// File numbers are 1-based, so the first range becomes file 1.
									var currentMarkerDestinationFile = GetDestinationFilename(batchItem, index + 1);
									// A false return means the move failed; the
									// ProductionException thrown here is caught below and reported
									// as Failed.
									if (!_hardDriveStorage.MoveFileWithReplace(tempFilePath, currentMarkerDestinationFile))
									{
										throw new ProductionException(
											NeverTranslateClass.NeverTranslate($"Cannot move file from {tempFilePath} to {currentMarkerDestinationFile}"));
									}
								}
								else
								{
									// Any non-complete status stops the remaining ranges, and that
									// status becomes the item's result.
									break;
								}
							}
						}
					}

					// exportStatus is Complete only when every range completed, and that alone decides
					// post-processing and analytics.
					if (exportStatus.Status == ExportStatusEnum.Complete)
					{
						// Canvas size and temp path are passed on, but the post-processing does
						// nothing unless the preset is MP4SmartPlayer.
						await SmartPlayerPostProcessAsync(batchItem, new ValueTuple<double, double>(project.CanvasWidth, project.CanvasHeight), tempFilePath);
						
						_productionOriginInfo.IsProducingSelection = false;
						_productionOriginInfo.ExportOrigin = InteropDependencies.Analytics.ExportOrigin.ShareMenu;
						_productionOriginInfo.Destination = InteropDependencies.Analytics.Destination.File;

						// Settings are picked by runtime type from TypeSettings; when an entry is
						// missing, the null-conditional defaults below make every flag false.
						var smartPlayerSettings = batchItem.SelectedPreset.TypeSettings.FirstOrDefault(ts => ts is ExporterSmartPlayerData) as ExporterSmartPlayerData;
						var smartPlayerOptions = batchItem.SelectedPreset.TypeSettings.FirstOrDefault(ts => ts is ExporterSmartPlayerOptionsData) as ExporterSmartPlayerOptionsData;

						var exportedSmartPlayerSettings = new SmartPlayerSettings
						{
							SmartPlayerIncluded = smartPlayerSettings?.IsExportSmartPlayerFiles ?? false,
							Scorm = smartPlayerSettings?.IsUseScorm ?? false,
							Quizzing = smartPlayerOptions?.HasQuizzes == true && (smartPlayerOptions?.EnableQuizzing ?? false),
							Toc = smartPlayerOptions?.HasMarkers == true && (smartPlayerOptions?.EnableTableOfContents ?? false)
						};
						// Analytics always reports the destination name of the first file, even
						// when several files were produced.
						_exporterAnalyticsEventTracker.TrackMediaExported(GetDestinationFilename(batchItem, 1), exportedSmartPlayerSettings);
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation is reported as Cancelled without being logged.
				exportStatus = new ExportStatus { Status = ExportStatusEnum.Cancelled };
			}
			catch (Exception ex)
			{
				// Any other exception, including a failed project creation or a failed move,
				// becomes Failed with its message and is logged.
				exportStatus = new ExportStatus { Status = ExportStatusEnum.Failed, ErrorMessage = ex.Message };
				_errorLogger.LogException(ex);
			}

			// Every status other than Cancelled or Failed, Complete included, is shown as
			// Finished.
			batchItem.Status = exportStatus.Status switch
			{
				ExportStatusEnum.Cancelled => BatchStatus.Canceled,
				ExportStatusEnum.Failed => BatchStatus.Error,
				_ => BatchStatus.Finished
			};

			// The error text is copied from whichever status ended the export, so a successful run
			// takes whatever message that status holds.
			batchItem.ErrorText = exportStatus.ErrorMessage;

			return exportStatus;
		}

		/// <summary>
		/// Moving to task to stop blocking the UI while Project is being generated because that can take a while.
		/// </summary>
		/// <param name="projectPath"></param>
		/// <param name="tempFolder"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		private async Task<ProjectInternal> GenerateBatchProjectAsync(string projectPath, string tempFolder, CancellationToken cancellationToken)
		{
			// ProjectInternalCreator used to throw exceptions in the past and is difficult to estimate runtime
			var project = await Task.Run(() => CreateProject(projectPath), cancellationToken);

			// A null project is turned into an exception, which ExportBatchItemAsync catches and
			// reports as Failed.
			if (project == null)
			{
				throw new ProjectCreationFailedException($"{NeverTranslateClass.NeverTranslate("Unable to create project for production")}");
			}

			// The trial watermark is applied to the project in memory, using the item's temp
			// folder.
			_trialWatermarkService.AddTrialWatermarkToProject(project, tempFolder);

			return project;
		}

		/// <summary>
		/// A .tscproj is loaded directly, while any other file first gets a generated project,
		/// which is then read with FromJson; the extension comparison is exact and case-sensitive.
		/// </summary>
		private ProjectInternal CreateProject(string filepath)
		{
			if (Path.GetExtension(filepath) == ".tscproj")
			{
				return _projectInternalCreator.Create(filepath, forceOfflineSources: false);
			}
			else
			{
				var projectPath = _exporterGate.GenerateMediaProject(filepath);
				return _projectInternalCreator.FromJson(projectPath, forceOfflineSources: false);
			}
		}

		private async Task SmartPlayerPostProcessAsync(BatchItemViewModel batchItem, ValueTuple<double, double> projectSize, string tempFilePath)
		{
			if (batchItem.SelectedPreset.Type == ExporterFileType.MP4SmartPlayer)
			{
				// The destination is built the same way GetDestinationFilename builds it for Smart
				// Player: the source name with the preset extension, placed inside OutputLocation.
				var destinationFile = Path.Combine(batchItem.OutputLocation, Path.ChangeExtension(batchItem.SourceFileName, batchItem.Extension));
				var options = BatchExporterHelper.CreateSmartPlayerOptions(batchItem.SelectedPreset, projectSize, tempFilePath, destinationFile, _postProductionGate);

				_postProductionGate.PostProduction(options);

				// With SCORM, the whole output folder is zipped into a .zip named after the
				// destination file.
				if (options.UseScorm)
				{
					var zipDestination = Path.ChangeExtension(destinationFile, NeverTranslateClass.NeverTranslate(".zip"));
					await _fileZipper.CreateFromDirectoryAsync(new SystemWrapper.IO.DirectoryInfoWrap(batchItem.OutputLocation), zipDestination, null);
				}
			}
		}

		/// <summary>
		/// Each tuple is (start, length), not (start, end): markers 10 and 25 with duration 40 give
		/// (0,10), (10,15), (25,15).
		/// </summary>
		private List<(long, long)> CreateExporterTimeRange(BatchItemViewModel batchItem, ProjectInternal project)
		{
			// Get a list of start/end time.  Since we're producing multiple files, we need to have a separate export time range for each marker time
			var exportRange = new List<(long, long)>();
			if (batchItem.IsProducingMultipleFiles)
			{
				// The project duration is appended to the returned marker list as the last
				// boundary, so the final segment runs to the end.
				var markerTimes = _exporterGate.GetMarkersGlobalTime(batchItem.SourceFilePath);
				markerTimes.Add(project.Duration);
				long startTime = 0;
				foreach (var time in markerTimes)
				{
					// Despite its name, endTime is the length since the previous kept boundary; a
					// zero length is skipped without advancing startTime.
					var endTime = time - startTime;
					//Filter out zero length time frames
					if (endTime != 0)
					{
						exportRange.Add((startTime, endTime));
						startTime = time;
					}
				}
			}
			else
			{
				// No markers, Just produce the entire file.
				exportRange.Add((0, project.Duration));
			}
			return exportRange;
		}

		/// <summary>
		/// Builds the path each range's file is moved to; with Extension ".mp4", source
		/// "Demo.tscproj" and index 2, it gives "Demo-2.mp4" inside OutputLocation.
		/// </summary>
		internal static string GetDestinationFilename(BatchItemViewModel batchItem, int markerIndex)
		{
			// For Smart Player assume the user selected a folder because SmartPlayer doesn't support single file export
			if (batchItem.ExportToFolder)
			{
				// The Smart Player branch ignores markerIndex, so every range maps to the same
				// file.
				if (batchItem.SelectedPreset.Type == ExporterFileType.MP4SmartPlayer)
				{
					return Path.Combine(batchItem.OutputLocation, Path.ChangeExtension(batchItem.SourceFileName, batchItem.Extension));
				}
				else
				{
					var destinationFilename = Path.GetFileNameWithoutExtension(batchItem.SourceFileName) + NeverTranslateClass.NeverTranslate("-") + markerIndex + batchItem.Extension;
					return Path.Combine(batchItem.OutputLocation, destinationFilename);
				}
			}
			else
			{
				// Exporting to a specific file, not a folder
				return batchItem.OutputLocation;
			}
		}
	}
}
