/*
 * Runs the batch export dialog, holding a queue of project and video files that the user adds by
 * browsing or by dropping files from Explorer. Each add resolves project folders to their project
 * file, wraps each path in a BatchItemViewModel, and starts one background loop that checks the
 * queued projects one at a time. The primary button then runs a second loop that exports ready
 * items in turn through the batch exporter service. Two cancellation sources, one per loop, are
 * shared with Dispose, CanClose and CancelBatch, which cancel or clear them to stop the loops.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NeverTranslateNS;
using Prism.Commands;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using SystemWrapper.IO;
using WPFCamtasia.Sorting;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Project;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Extensions;
using WPFSharedFiles.Paths;
using Properties = WPFElementsRes.Properties.Resources;

#endregion

namespace WPFCommonFiles.Batch
{
	public class BatchDialogViewModel : ReusableDialogViewModel, IDisposable, IBatchOperation, IFileDropTarget
	{
		/// <summary>
		/// Composite format for the last filter entry: display name, the comma-separated patterns
		/// in parentheses, then after the pipe the semicolon-separated patterns the dialog matches
		/// on. It has no trailing pipe because it is the final filter.
		/// </summary>
		private const string _categoryCompositionString = "{0} ({1})|{2}";
		
		private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
		private readonly IExporterPresetsService _exporterPresetsService;
		private readonly IBatchExporterService _batchExporterService;
		private readonly IBatchProjectChecker _batchProjectChecker;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IFileLocator _fileLocator;
		private readonly IFile _file;
		private readonly IDirectory _directory;
		private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
		private readonly IEditorConfig _config;
		private readonly IBatchAnalyticsEventTracker _batchAnalyticsEventTracker;
		private readonly IOpenProjectHelper _openProjectHelper;

		/// <summary>
		/// The queue shown in the dialog. Its order matters because both loops take the first
		/// matching item from it.
		/// </summary>
		private ObservableCollection<BatchItemViewModel> _batchItems = new();
		private CancellationTokenSource _cancellationTokenSourceForExporting;
		private CancellationTokenSource _cancellationTokenSourceForValidating;
		/// <summary>
		/// Folder where the open-file dialog starts. It is seeded from the most recently used
		/// project path and updated after each browse.
		/// </summary>
		private string _lastAddedDirectoryPath;
		/// <summary>
		/// Filter chosen in the last browse, so the next browse reopens with the same filter
		/// selected.
		/// </summary>
		private int _savedFilterIndex;
		/// <summary>
		/// Guards StartBatchCheckAsync so that only one checking loop runs at a time.
		/// </summary>
		private bool _checkIsStarted;
		private bool _batchIsStarted;
		private BatchItemViewModel _selectedBatchItem;

		public DelegateCommand AddFileCommand { get; }
		public DelegateCommand RemoveSelectedItemsCommand { get; }
		public ObservableCollection<BatchItemViewModel> BatchItems => _batchItems;
		public ObservableCollection<ExporterPreset> Presets { get; private set; } = new();

		public BatchDialogViewModel(IOpenFileDialogWrapper openFileDialogWrapper,
			IExporterPresetsService exporterPresetsService,
			IBatchExporterService batchExporterService,
			IBatchProjectChecker batchProjectChecker,
			IReusableDialogWrapper reusableDialogWrapper,
			IFileLocator fileLocator,
			IFile file,
			IDirectory directory,
			ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
			IEditorConfig config,
			IPathHelper pathHelper,
			IBatchAnalyticsEventTracker batchAnalyticsEventTracker,
			IOpenProjectHelper openProjectHelper,
			IDragState dragState)
		{
			_openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
			_exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
			_batchExporterService = batchExporterService ?? throw new ArgumentNullException(nameof(batchExporterService));
			_batchProjectChecker = batchProjectChecker ?? throw new ArgumentNullException(nameof(batchProjectChecker));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_fileLocator = fileLocator ?? throw new ArgumentNullException(nameof(fileLocator));
			_file = file ?? throw new ArgumentNullException(nameof(file));
			_directory = directory ?? throw new ArgumentNullException(nameof(directory));
			_selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
			_config = config ?? throw new ArgumentNullException(nameof(config));
			_batchAnalyticsEventTracker = batchAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(batchAnalyticsEventTracker));
			_openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
			DragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
			PathHelper = pathHelper ?? throw new ArgumentNullException(nameof(pathHelper));

			HeaderText = Properties.IDS_BatchDialog_Header;
			PrimaryButtonText = Properties.IDS_BatchDialog_Button_Start_Export;
			SecondaryButtonText = Properties.IDS_BatchDialog_Button_Cancel_All;
			ShowWindowMinimizeButton = true;
			PrimaryButtonAutomationID = NeverTranslateClass.NeverTranslate("t-BatchExportButton");
			ReusableDialogAutomationID = NeverTranslateClass.NeverTranslate("t-BatchDialog");

			AddFileCommand = new DelegateCommand(AddFile);
			RemoveSelectedItemsCommand = new DelegateCommand(RemoveItem);

			IntializePresets();

			ExplorerDragDropFormats = new ExplorerDragDropFormat[]
			{
				new(".tscproj", this, true),
				new(".trec", this, true),
				new(".mp4", this, true),
				new(".webm", this, true)
			};

			// Until the user adds a file, browsing starts where projects were last opened.
			_lastAddedDirectoryPath = _config.GeneralConfig.MRUOpenProjectPath;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_cancellationTokenSourceForExporting?.Dispose();
				// Clearing the field makes a running export loop stop at its next iteration,
				// through its null check.
				_cancellationTokenSourceForExporting = null;

				_cancellationTokenSourceForValidating?.Dispose();
				// Same for the checking loop.
				_cancellationTokenSourceForValidating = null;
			}
		}

		public void RemoveItem()
		{
			// Relies on UpdateSelectedBatch leaving at most one item selected, since Single
			// expects exactly one match.
			if (BatchItems.Any(bi => bi.IsSelected && bi.CanRemove))
			{
				BatchItems.Remove(BatchItems.Where(bi => bi.IsSelected && bi.CanRemove).Single());
			}
		}

		private void IntializePresets()
		{
			Presets.AddRange(_exporterPresetsService.DefaultPresets);
			// User presets follow the defaults and use a natural sort, so "Preset 2" comes before
			// "Preset 10".
			Presets.AddRange(_exporterPresetsService.UserPresets.OrderBy(preset => preset.DisplayName, new NaturalStringComparer()));

			var lastUsedPreset = _exporterPresetsService.GetPresetFromRegistryPresetName(_config.BatchDialogConfig.LastUsedPreset);
			// The stored preset name is resolved to a preset object. If it matches nothing, the
			// first preset is used, or null when there are no presets.
			_config.BatchDialogConfig.LastUsedExporterPreset = lastUsedPreset ?? Presets.FirstOrDefault();
		}

		private void UpdateLastAddedDirectory(string lastAddedBatchItemFilePath)
		{
			var directory = System.IO.Path.GetDirectoryName(lastAddedBatchItemFilePath);
			// A .tscproj file inside a project folder makes the next browse start in that folder's
			// parent, beside the project folder rather than inside it. The extension is lowercased
			// so ".TSCPROJ" also matches.
			var isProjectFile = _openProjectHelper.IsProjectFolder(directory) && System.IO.Path.GetExtension(lastAddedBatchItemFilePath).ToLower() == ".tscproj";
			_lastAddedDirectoryPath = isProjectFile ? System.IO.Path.GetDirectoryName(directory) : directory;
		}

		private void AddFile()
		{
			if (string.IsNullOrEmpty(_lastAddedDirectoryPath))
			{
				_lastAddedDirectoryPath = ProgramInfo.GetCamtasiaDocumentsPath();
			}
			#region Open file browser
			_openFileDialogWrapper.CreateFileDialog();
			_openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), _lastAddedDirectoryPath);
			_openFileDialogWrapper.Title = Properties.IDS_Batch_AddFiles_Title;
			_openFileDialogWrapper.Multiselect = true;
			_openFileDialogWrapper.FilterIndex = _savedFilterIndex;
			var extensions = NeverTranslateClass.NeverTranslate("*.tscproj,*.trec,*.mp4");
			// Builds three pipe-separated filters: projects, videos and all supported types.
			// Commas become semicolons in the match part because the dialog separates patterns
			// with semicolons.
			_openFileDialogWrapper.Filter = string.Format(NeverTranslateClass.NeverTranslate("{0} ({1})|{2}|"),
				                                string.Format(Properties.IDS_Batch_Projects_Filter, "Camtasia"),
				                                "*.tscproj", "*.tscproj") +
			                                string.Format(NeverTranslateClass.NeverTranslate("{0} ({1})|{2}|"),
				                                Properties.IDS_Batch_Videos_Filter, "*.trec,*.mp4", "*.trec,*.mp4".Replace(',', ';')) +
			                                string.Format(_categoryCompositionString,
				                                Properties.IDS_Batch_All_Filter, extensions,
				                                extensions.Replace(',', ';'));

			// A cancelled dialog adds nothing and keeps the previous filter index and directory.
			if (!_openFileDialogWrapper.ShowDialog())
			{
				return;
			}
			#endregion

			_savedFilterIndex = _openFileDialogWrapper.FilterIndex;

			AddBatchFilesToBatchQueue(_openFileDialogWrapper.FileNames);

			// Selects the last item added, which also clears IsSelected on every other item.
			SelectedBatchItem = BatchItems.Last();

			UpdateLastAddedDirectory(SelectedBatchItem.SourceFilePath);

			_batchAnalyticsEventTracker.QueuedProject();
		}

		private void AddBatchFilesToBatchQueue(string[] sourceFilePaths)
		{
			for (var i = 0; i < sourceFilePaths.Length; i++)
			{
				var projectFilePath = sourceFilePaths[i];

				// A dropped or picked project folder is swapped for the project file inside it. An
				// empty result means the entry is skipped.
				if (_openProjectHelper.IsProjectFolder(sourceFilePaths[i]))
				{
					projectFilePath = _openProjectHelper.ResolveProjectFileFromProjectFolder(projectFilePath);
				}

				if (!string.IsNullOrEmpty(projectFilePath))
				{
					var batchItemViewModel = new BatchItemViewModel(
						_batchProjectChecker,
						_fileLocator,
						_selectDirectoryNativeDialogWrapper,
						_reusableDialogWrapper,
						_directory,
						_file,
						projectFilePath,
						Presets,
						_config.BatchDialogConfig,
						this,
						_batchExporterService);

					// Only .tscproj files go through the project check. Other files are marked
					// Ready right away, so they never count as needing validation.
					if (System.IO.Path.GetExtension(projectFilePath) != ".tscproj") // video files are not checked
					{
						batchItemViewModel.Status = BatchStatus.Ready;
					}

					BatchItems.Add(batchItemViewModel);
				}
			}

			// Not awaited, so adding returns at once. If a checking loop is already running, it
			// picks up the new items anyway, because it re-queries the queue on every pass.
			StartBatchCheckAsync();
		}

		private async Task StartBatchCheckAsync()
		{
			if (_checkIsStarted)
			{
				return;
			}
			_checkIsStarted = true;
			_cancellationTokenSourceForValidating?.Dispose();
			_cancellationTokenSourceForValidating = new CancellationTokenSource();

			BatchItemViewModel batchItemViewModel;
			// Each pass takes the first item still needing validation. The loop ends only when
			// none remain or when Dispose has cleared the token source.
			while ((batchItemViewModel = NeedValidatingItem) != null)
			{
				if (_cancellationTokenSourceForValidating == null)
				{
					break;
				}
				await batchItemViewModel.CheckProjectStateAsync(_cancellationTokenSourceForValidating.Token);
			}

			_checkIsStarted = false;
		}

		#region IDropTarget
		public IDragState DragState { get; }
		public IPathHelper PathHelper { get; }
		public IEnumerable<ExplorerDragDropFormat> ExplorerDragDropFormats { get; private set;  }
		#endregion

		#region BatchItemsGroupActions
		public bool BatchIsStarted
		{
			get => _batchIsStarted;
			set
			{
				// Re-evaluates both dialog buttons, since their enabled state depends on whether a
				// batch is running.
				if (SetProperty(ref _batchIsStarted, value))
				{
					UpdateButtons();
				}
			}
		}

		public BatchItemViewModel SelectedBatchItem
		{
			get => _selectedBatchItem;
			set
			{
				if (SetProperty(ref _selectedBatchItem, value))
				{
					UpdateSelectedBatch();
				}
			}
		}

		private void UpdateSelectedBatch()
		{
			foreach (var batchItem in BatchItems)
			{
				// Keeps the single-selection rule that RemoveItem depends on.
				batchItem.IsSelected = (batchItem == SelectedBatchItem);
			}
		}

		/// <summary>
		/// Export can start only when at least one item is ready and no batch is running. Cancel is
		/// enabled only while a batch runs.
		/// </summary>
		protected override bool PrimaryButtonCanClick() => BatchItems.Any(s => s.ReadyToExport) && !BatchIsStarted;
		protected override bool SecondaryButtonCanClick() => BatchIsStarted;

		protected override void PrimaryButtonHandler()
		{
			StartBatchExporting();
		}

		/// <summary>
		/// Runs as async void from the button handler. A fresh token source per run means an
		/// earlier cancellation does not carry over.
		/// </summary>
		private async void StartBatchExporting()
		{
			_cancellationTokenSourceForExporting?.Dispose();
			_cancellationTokenSourceForExporting = new CancellationTokenSource();
			_batchAnalyticsEventTracker.StartedExport();
			BatchIsStarted = true;

			// Items cancelled in an earlier run return to Ready so this run includes them.
			// NeedExportingItem skips Canceled items, so items cancelled during this run are not
			// picked up again.
			BatchItems.Where(b => b.Status == BatchStatus.Canceled).ToList().ForEach(b => b.Status = BatchStatus.Ready);

			BatchItemViewModel batchItemViewModel;
			while ((batchItemViewModel = NeedExportingItem) != null)
			{
				if (_cancellationTokenSourceForExporting == null)
				{
					break;
				}
				// The output location is decided only for items whose source still exists. That
				// step may set Error, and an Error item is not exported.
				if (batchItemViewModel.ExistsOnDisk())
				{
					batchItemViewModel.DecideOutputLocation();
				}
				if (batchItemViewModel.Status != BatchStatus.Error)
				{
					await _batchExporterService.ExportBatchItemAsync(batchItemViewModel, _cancellationTokenSourceForExporting.Token);
				}
			}
			BatchIsStarted = false;
		}

		protected override void SecondaryButtonHandler()
		{
			CancelBatch();
		}

		public override bool CanClose()
		{
			if (BatchIsStarted)
			{
				if (!_reusableDialogWrapper.ShowModal(_batchExporterService.BatchWindow, Properties.IDS_BatchDialog_Header, Properties.IDS_BatchDialog_Close_Confirmation, Properties.IDS_BatchDialog_Button_QuitExport, Properties.IDS_Cancel, MessageBoxContentImage.Warning))
				{
					return false;
				}
				// Closing while exporting first needs the user's confirmation, and then cancels
				// the export loop. Declining keeps the dialog open.
				_cancellationTokenSourceForExporting?.Cancel();
			}
			if (_checkIsStarted)
			{
				// A running checking loop is cancelled as well, so no check continues after the
				// dialog closes.
				_cancellationTokenSourceForValidating.Cancel();
			}
			return true;
		}

		private bool CancelBatch()
		{
			// Asks for confirmation only while an export runs. Otherwise there is nothing to
			// cancel and it reports success.
			if (BatchIsStarted)
			{
				if (!_reusableDialogWrapper.ShowModal(_batchExporterService.BatchWindow, Properties.IDS_BatchDialog_Header, Properties.IDS_BatchDialog_Cancel_Confirmation, Properties.IDS_BatchDialog_Button_StopExport, Properties.IDS_Cancel, MessageBoxContentImage.Warning))
				{
					return false;
				}
				_cancellationTokenSourceForExporting?.Cancel();
			}
			return true;
		}

		/// <summary>
		/// Updates buttons (Commands) in Batch Dialog.
		/// </summary>
		public void UpdateButtons()
		{
			SecondaryButtonCommand.RaiseCanExecuteChanged();
			PrimaryButtonCommand.RaiseCanExecuteChanged();
		}
		#endregion

		/// <summary>
		/// Entry point for files dropped from Explorer, which take the same path as browsed files.
		/// </summary>
		public void ImportFiles(IEnumerable<string> files)
		{
			AddBatchFilesToBatchQueue(files.ToArray());
		}

		private BatchItemViewModel NeedValidatingItem => BatchItems.FirstOrDefault(bi => bi.NeedValidating);

		/// <summary>
		/// The next item for the export loop. Its Status may change while the loop runs, so it is
		/// queried again on every pass.
		/// </summary>
		private BatchItemViewModel NeedExportingItem => BatchItems.FirstOrDefault(bi => bi.ReadyToExport && bi.Status != BatchStatus.Canceled);
	}
}
