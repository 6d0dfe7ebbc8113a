/*
 * Runs the batch export dialog: project files picked in an open-file dialog are queued as
 * BatchItemViewModel entries, validated one at a time in the background, then exported one at a
 * time when the primary button is clicked. Each item gets the shared preset list, the shared
 * services and this view model as its IBatchOperation. Both the validation loop and the export
 * loop pick the first qualifying item in queue order on every pass. BatchIsStarted controls which
 * dialog buttons are enabled. Closing the dialog or using the secondary button asks for
 * confirmation and then cancels the running export through its token source.
 */
using ESCMediaApi;
using FeatureSwitching;
using Prism.Commands;
using Prism.Mvvm;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Utility;
using SystemInterface.IO;
using SystemWrapper.IO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ObsaDex.Camtasia;
using WPFCamtasia.Sorting;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Documents;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Extensions;

namespace WPFCamtasia.Batch
{
  public class BatchDialogViewModel : ReusableDialogViewModel, IDisposable, IBatchOperation
  {
    readonly IOpenFileDialogWrapper _openFileDialogWrapper;
    readonly IExporterPresetsService _exporterPresetsService;
    readonly IBatchExporterService _batchExporterService;
    readonly IBatchProjectChecker _batchProjectChecker;
    readonly IReusableDialogWrapper _reusableDialogWrapper;
    readonly IFileLocator _fileLocator;
    readonly IFile _file;
    readonly IDirectory _directory;
    readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
    readonly ICamtasiaFeatureManager _camtasiaFeatureManager;
    readonly IEditorConfig _config;
    /// <summary>
    /// Replaced at the start of each export run; Dispose sets it to null, which makes the export
    /// loop stop at its next pass.
    /// </summary>
    CancellationTokenSource _cancellationTokenSourceForExporting;
    /// <summary>
    /// Replaced when a validation run starts; set to null by Dispose, which ends the validation
    /// loop at its next pass.
    /// </summary>
    CancellationTokenSource _cancellationTokenSourceForValidating;
    /// <summary>
    /// Starting folder for the next open-file dialog, seeded from the configured most-recent
    /// project path and updated after each add.
    /// </summary>
    string _lastAddedDirectoryPath;
    /// <summary>
    /// Guards against a second validation loop; a call made while one runs returns at once and the
    /// running loop picks up the new items.
    /// </summary>
    bool _checkIsStarted;
    bool _batchIsStarted;
    BatchItemViewModel _selectedBatchItem;
    public DelegateCommand AddProjectCommand { get; }
    ObservableCollection<BatchItemViewModel> _batchItems = new ObservableCollection<BatchItemViewModel>();
    public ObservableCollection<BatchItemViewModel> BatchItems { get { return _batchItems; } }
    public ObservableCollection<ExporterPreset> Presets { get; private set; } = new ObservableCollection<ExporterPreset>();

    public BatchDialogViewModel(IOpenFileDialogWrapper openFileDialogWrapper,
                                 IExporterPresetsService exporterPresetsService,
                                  IBatchExporterService batchExporterService,
                                   IBatchProjectChecker batchProjectChecker,
                                    IReusableDialogWrapper reusableDialogWrapper,
                                     IFileLocator fileLocator,
                                      IFile file,
                                       IDirectory directory,
                                        ICamtasiaFeatureManager camtasiaFeatureManager,
    ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
                                         IEditorConfig config)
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
      _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
      _config = config ?? throw new ArgumentNullException(nameof(config));

      HeaderText = WPFElementsRes.Properties.Resources.IDS_BatchDialog_Header;
      PrimaryButtonText = WPFElementsRes.Properties.Resources.IDS_BatchDialog_Button_Start_Export;
      SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_BatchDialog_Button_Cancel_All;
      // The minimize button is shown only when the non-blocking batch export feature switch is on.
      if (_camtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchNames.ModernBatchExportNonBlocking))
      {
        ShowWindowMinimizeButton = true;

      }
      PrimaryButtonAutomationID = NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-BatchExportButton");
      ReusableDialogAutomationID = NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-BatchDialog");
      AddProjectCommand = new DelegateCommand(this.AddProject);

      IntializePresets();
      _lastAddedDirectoryPath = _config.GeneralConfig.MRUOpenProjectPath;
    }

    #region IDisposable
    #region Protected Virtual Methods

    /// <summary>
    /// Only the managed token sources are released; nulling them is what the two processing loops
    /// test to stop early.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        _cancellationTokenSourceForExporting?.Dispose();
        _cancellationTokenSourceForExporting = null;

        _cancellationTokenSourceForValidating?.Dispose();
        _cancellationTokenSourceForValidating = null;
      }
    }

    #endregion Protected Virtual Methods

    #region Public Methods

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion Public Methods
    #endregion IDisposable

    public void RemoveItem()
    {
      // Removes the selected item only when it allows removal; with nothing selected or a
      // non-removable selection the queue is left unchanged.
      if (BatchItems.Any(bi => bi.IsSelected && bi.CanRemove))
      {
        BatchItems.Remove(BatchItems.Where(bi => bi.IsSelected && bi.CanRemove).Single());
      }
    }

    void IntializePresets()
    {
      // Default presets come first in their given order, followed by the user presets sorted by
      // display name with NaturalStringComparer.
      Presets.AddRange(_exporterPresetsService.DefaultPresets);
      Presets.AddRange(_exporterPresetsService.UserPresets.OrderBy(preset => preset.DisplayName, new NaturalStringComparer()));
    }

    /// <summary>
    /// Projects can be folders whose names end in .tscproj; in that case the folder holding that
    /// project folder is remembered instead. For C:\Videos\Demo.tscproj\Demo.tscproj the containing
    /// folder is Demo.tscproj, so C:\Videos is stored.
    /// </summary>
    void UpdateLastAddedDirectory(string lastAddedBatchItemFilePath)
    {
      var directoryOfAddedItem = System.IO.Path.GetDirectoryName(lastAddedBatchItemFilePath);
      if (System.IO.Path.GetExtension(directoryOfAddedItem).ToLower() == ".tscproj")
      {
        _lastAddedDirectoryPath = System.IO.Path.GetDirectoryName(directoryOfAddedItem);
      }
      else
      {
        _lastAddedDirectoryPath = directoryOfAddedItem;
      }
    }

    void AddProject()
    {
      // With no remembered folder the dialog opens in the Camtasia documents folder.
      if (string.IsNullOrEmpty(_lastAddedDirectoryPath))
      {
        _lastAddedDirectoryPath = ProgramInfo.GetCamtasiaDocumentsPath();
      }
      _openFileDialogWrapper.CreateFileDialog();
      _openFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), _lastAddedDirectoryPath);
      _openFileDialogWrapper.Title = WPFElementsRes.Properties.Resources.IDS_Batch_AddFiles_Title;
      _openFileDialogWrapper.Multiselect = true;
      _openFileDialogWrapper.FilterIndex = 0;
      _openFileDialogWrapper.Filter = string.Format(WPFElementsRes.Properties.Resources.IDS_Open_Project_Filter,
                                                 "*.tscproj",
                                                 "Camtasia");

      // If the user cancels the dialog, the queue, the selection and the remembered folder all
      // stay unchanged.
      if (!_openFileDialogWrapper.ShowDialog())
      {
        return;
      }
      AddBatchFilesToBatchQueue(_openFileDialogWrapper.FileNames);
      // The last added item becomes the selection, and its path sets the folder used by the next
      // dialog.
      SelectedBatchItem = BatchItems.Last();
      UpdateLastAddedDirectory(SelectedBatchItem.SourceFilePath);
    }

    void AddBatchFilesToBatchQueue(string[] sourceFilePaths)
    {
      for (var itemIndex = 0; itemIndex < sourceFilePaths.Length; itemIndex++)
      {
        var filePath = sourceFilePaths[itemIndex];
        var batchItem = new BatchItemViewModel(_batchProjectChecker,
                                                  _fileLocator,
                                                   _selectDirectoryNativeDialogWrapper,
                                                    _reusableDialogWrapper,
                                                     _directory,
                                                      _file,
                                                       filePath,
                                                        Presets,
                                                         this,
                                                          _batchExporterService);

        BatchItems.Add(batchItem);
      }
      // Validation is started without awaiting it, so the dialog stays responsive while the new
      // items are checked.
      StartBatchCheckAsync();
    }

    async Task StartBatchCheckAsync()
    {
      if (_checkIsStarted)
      {
        return;
      }
      _checkIsStarted = true;
      _cancellationTokenSourceForValidating?.Dispose();
      _cancellationTokenSourceForValidating = new CancellationTokenSource();

      // The collection is looked up again on every pass, so items added while the loop runs are
      // included. The loop ends only when no item reports NeedValidating, so each check has to
      // move its item out of that state.
      while (GetNextItemForCheck() is { } batchItem)
      {
        if (_cancellationTokenSourceForValidating == null)
        {
          break;
        }
        await batchItem.CheckProjectStateAsync(_cancellationTokenSourceForValidating.Token);
      }

      _checkIsStarted = false;
    }

    #region Properties

    public bool BatchIsStarted
    {
      get => _batchIsStarted;
      set
      {
        // Button enablement depends on this flag, so both commands are re-evaluated whenever it
        // actually changes.
        if (SetProperty(ref _batchIsStarted, value))
        {
          UpdateButtons();
        }
      }
    }

    public BatchItemViewModel SelectedBatchItem
    {
      get =>
          _selectedBatchItem;
      set
      {
        if (SetProperty(ref _selectedBatchItem, value))
        {
          UpdateSelectedBatch();
        }
      }
    }

    /// <summary>
    /// Keeps each item's IsSelected flag in step with SelectedBatchItem, so at most one item is
    /// flagged and none are when the selection is null; RemoveItem relies on these flags.
    /// </summary>
    void UpdateSelectedBatch()
    {
      foreach (var batchItem in BatchItems)
      {
        batchItem.IsSelected = batchItem == SelectedBatchItem;
      }
    }

    /// <summary>
    /// Export can start only while no batch is running and at least one item is ready.
    /// </summary>
    protected override bool PrimaryButtonCanClick()
    {
      return BatchItems.Any(s => s.ReadyToExport) && !BatchIsStarted;
    }

    /// <summary>
    /// The secondary button, which cancels the batch, is enabled only while an export is running.
    /// </summary>
    protected override bool SecondaryButtonCanClick()
    {
      return BatchIsStarted;
    }

    protected override void PrimaryButtonHandler()
    {
      StartBatchExporting();
    }

    async void StartBatchExporting()
    {
      _cancellationTokenSourceForExporting?.Dispose();
      _cancellationTokenSourceForExporting = new CancellationTokenSource();

      BatchIsStarted = true;
      // Items canceled in an earlier run are reset to Ready so that a restart retries them; items
      // canceled during this run are skipped by GetNextItemForExport until the next start.
      BatchItems.Where(b => b.Status == BatchStatus.Canceled).ToList().ForEach(b => b.Status = BatchStatus.Ready);

      while (GetNextItemForExport() is { } batchItem)
      {
        if (_cancellationTokenSourceForExporting == null)
        {
          break;
        }
        // The output location is decided only for projects that still exist on disk. Items that
        // are in an error state are passed over without being exported.
        if (batchItem.ExistsOnDisk())
        {
          batchItem.DecideOutputLocation();
        }
        if (batchItem.Status != BatchStatus.Error)
        {
          // Exports run one after another, because each one is awaited before the next item is
          // looked up.
          await _batchExporterService.ExportBatchItemAsync(batchItem, _cancellationTokenSourceForExporting.Token);
        }
      }
      BatchIsStarted = false;
    }


    protected override void SecondaryButtonHandler()
    {
      CancelBatch();
    }

    #endregion Properties

    /// <summary>
    /// While an export runs, the user must confirm quitting; declining keeps the dialog open, and
    /// confirming cancels the export. Any running validation is cancelled as well before closing is
    /// allowed.
    /// </summary>
    public override bool CanClose()
    {
      if (BatchIsStarted)
      {
        if (!_reusableDialogWrapper.ShowModal(_batchExporterService.BatchWindow,
                                               WPFElementsRes.Properties.Resources.IDS_BatchDialog_Header,
                                                WPFElementsRes.Properties.Resources.IDS_BatchDialog_Close_Confirmation,
                                                 WPFElementsRes.Properties.Resources.IDS_BatchDialog_Button_QuitExport,
                                                  WPFElementsRes.Properties.Resources.IDS_Cancel))
        {
          return false;
        }
        _cancellationTokenSourceForExporting?.Cancel();
      }
      if (_checkIsStarted)
      {
        _cancellationTokenSourceForValidating.Cancel();
      }
      return true;
    }

    /// <summary>
    /// Returns false only when the user declines the stop confirmation; when no batch is running it
    /// returns true without prompting.
    /// </summary>
    bool CancelBatch()
    {
      if (BatchIsStarted)
      {
        if (!_reusableDialogWrapper.ShowModal(_batchExporterService.BatchWindow,
                                               WPFElementsRes.Properties.Resources.IDS_BatchDialog_Header,
                                                WPFElementsRes.Properties.Resources.IDS_BatchDialog_Cancel_Confirmation,
                                                 WPFElementsRes.Properties.Resources.IDS_BatchDialog_Button_StopExport,
                                                  WPFElementsRes.Properties.Resources.IDS_Cancel))
        {
          return false;
        }
        _cancellationTokenSourceForExporting?.Cancel();
      }
      return true;
    }

    /// <summary>
    /// Public so that code outside the dialog can refresh both buttons after an item's readiness
    /// changes.
    /// </summary>
    public void UpdateButtons()
    {
      SecondaryButtonCommand.RaiseCanExecuteChanged();
      PrimaryButtonCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Both lookups return the first match in queue order, so items are checked and exported in the
    /// order they were added.
    /// </summary>
    BatchItemViewModel GetNextItemForCheck() => BatchItems.FirstOrDefault(bi => bi.NeedValidating);
    BatchItemViewModel GetNextItemForExport() => BatchItems.FirstOrDefault(bi => bi.ReadyToExport && bi.Status != BatchStatus.Canceled);
  }
}
