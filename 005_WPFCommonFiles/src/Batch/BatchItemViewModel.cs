/*
 * Holds the state of one queued project in a batch export dialog and exposes it for WPF binding.
 * An item starts in Validating until CheckProjectStateAsync stores the checker's flag bitmask.
 * DecideOutputLocation then picks a non-colliding file or folder path, and
 * RecalculateErrorAndWarningStatus maps the flags and any output-location error to a Status and
 * message. Every Status change re-raises the dependent properties and asks the shared batch
 * operation to refresh its buttons. Preset and folder choices are written back to the shared
 * dialog config so later items start from them, and collision checks read sibling items through
 * the batch operation.
 */
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Mvvm;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.Luma;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using WPFSharedFiles;

#pragma warning disable CA1416 // OSX support

namespace WPFCommonFiles.Batch
{
  public class BatchItemViewModel : BindableBase
  {
    private readonly IBatchProjectChecker _batchProjectChecker;
    private readonly IFileLocator _fileLocator;
    private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IBatchOperation _batchOperation;
    private readonly IBatchExporterService _batchExporterService;
    private readonly BatchDialogConfig _batchDialogConfig;
    private readonly IDirectory _directory;
    private readonly IFile _file;

    /// <summary>
    /// Bitmask of BatchProjectState flags returned by the project checker; it is read only through
    /// HasFlag.
    /// </summary>
    private int _batchProjectStatus;
    private int _exporterProgress;
    private string _errorText;
    private BatchStatus _status;
    private string _outputLocation;
    private string _sourceFilePath;
    private bool _isSelected;
    private ExporterPreset _selectedPreset;
    /// <summary>
    /// Set by the path-collision helpers when listing OutputFolder throws, and cleared at the start
    /// of every DecideOutputLocation.
    /// </summary>
    private BatchOutputLocationError _outputLocationError;
    private bool _wantToProduceMultipleFiles;
    private bool _isExpanded;

    public DelegateCommand RemoveItemFromQueueCommand { get; }
    public DelegateCommand OpenOutputLocationCommand { get; }
    public DelegateCommand ChangeOutputLocationCommand { get; }

    /// <summary>
    /// Starts true, so the multiple-files option can be offered before validation;
    /// CheckProjectStateAsync replaces it with the HasMarkers flag.
    /// </summary>
    private bool _hasMarkers = true;

    /// <summary>
    /// The constructor overwrites this default with the config's last used output folder.
    /// </summary>
    public string OutputFolder { get; set; } = ProgramInfo.GetCamtasiaDocumentsPath();

    public BatchItemViewModel(
      IBatchProjectChecker batchProjectChecker,
      IFileLocator fileLocator,
      ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
      IReusableDialogWrapper reusableDialogWrapper,
      IDirectory directory,
      IFile file,
      string sourceFilepath,
      ObservableCollection<ExporterPreset> presets,
      BatchDialogConfig batchDialogConfig,
      IBatchOperation batchOperation,
      IBatchExporterService batchExporterService)
    {
      _batchProjectChecker = batchProjectChecker ?? throw new ArgumentNullException(nameof(batchProjectChecker));
      _fileLocator = fileLocator ?? throw new ArgumentNullException(nameof(fileLocator));
      _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
      _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
      _directory = directory ?? throw new ArgumentNullException(nameof(directory));
      _file = file ?? throw new ArgumentNullException(nameof(file));
      _batchOperation = batchOperation ?? throw new ArgumentNullException(nameof(batchOperation));
      _batchExporterService = batchExporterService ?? throw new ArgumentNullException(nameof(batchExporterService));
      _batchDialogConfig = batchDialogConfig ?? throw new ArgumentNullException(nameof(batchDialogConfig));

      SourceFilePath = sourceFilepath ?? throw new ArgumentNullException(nameof(sourceFilepath));
      Presets = presets ?? throw new ArgumentNullException(nameof(presets));
      // Status is set to Validating before the preset is assigned, so the SelectedPreset setter
      // skips RecalculateErrorAndWarningStatus while no checker flags exist yet. The fields
      // assigned above must already be set, because that setter and the Status setter call into
      // the batch operation and read OutputFolder and SourceFilePath.
      Status = BatchStatus.Validating;
      OutputFolder = batchDialogConfig.LastUsedOutputFolder;
      SelectedPreset = batchDialogConfig.LastUsedExporterPreset;

      // CanRemove and CanModify depend only on Status, so observing Status is enough to re-query
      // these commands.
      RemoveItemFromQueueCommand = new DelegateCommand(_batchOperation.RemoveItem, () => CanRemove)
        .ObservesProperty(() => Status);

      OpenOutputLocationCommand = new DelegateCommand(() => _fileLocator.LocateFile(OutputLocation), () => Status == BatchStatus.Finished)
        .ObservesProperty(() => Status);

      ChangeOutputLocationCommand = new DelegateCommand(ChangeOutputLocation, () => CanModify)
        .ObservesProperty(() => Status);
    }

    /// <summary>
    /// True only when every bit of batchState is set in errorStatus: with errorStatus 6 and a state
    /// worth 4, 6 &amp; 4 = 4 and it matches; with a state worth 1, 6 &amp; 1 = 0 and it does not.
    /// </summary>
    private bool HasFlag(int errorStatus, BatchProjectState batchState) => (errorStatus & (int)batchState) == (int)batchState;
    /// <summary>
    /// Needs both Validating status and the NotChecked bits in the stored bitmask; only
    /// CheckProjectStateAsync replaces that bitmask.
    /// </summary>
    public bool NeedValidating => Status == BatchStatus.Validating && HasFlag(_batchProjectStatus, BatchProjectState.NotChecked);
    public bool CanModify => Status != BatchStatus.InProcess && Status != BatchStatus.Finished;
    public bool CanRemove => Status != BatchStatus.InProcess;

    public int ExporterProgress
    {
      get => _exporterProgress;
      set => SetProperty(ref _exporterProgress, value);
    }

    public string ErrorText
    {
      get => _errorText;
      set
      {
        // HasMessage is derived from ErrorText, so it is raised only when the text actually
        // changes.
        if (SetProperty(ref _errorText, value))
          RaisePropertyChanged(nameof(HasMessage));
      }
    }

    public bool HasMessage => !string.IsNullOrEmpty(ErrorText);

    /// <summary>
    /// InProcess, and any other status not listed, shows an empty string.
    /// </summary>
    public string BatchStatusString => Status switch
    {
      BatchStatus.Ready => Resources.IDS_BatchDialog_Status_Ready,
      BatchStatus.Finished => Resources.IDS_BatchDialog_Status_Finished,
      BatchStatus.Canceled => Resources.IDS_BatchDialog_Status_Canceled,
      BatchStatus.Error => Resources.IDS_BatchDialog_Status_Error,
      BatchStatus.Warning => Resources.IDS_BatchDialog_Status_Warning,
      BatchStatus.Validating => Resources.IDS_BatchDialog_Status_Validating,
      _ => string.Empty,
    };

    public BatchStatus Status
    {
      get => _status;
      set
      {
        // Each property raised here is computed from Status, so skipping one leaves its binding
        // stale; UpdateButtons lets the batch operation re-evaluate its dialog-level buttons.
        if (SetProperty(ref _status, value))
        {
          RaisePropertyChanged(nameof(BatchStatusString));
          RaisePropertyChanged(nameof(ReadyToExport));
          RaisePropertyChanged(nameof(InExporting));
          RaisePropertyChanged(nameof(CanRemove));
          RaisePropertyChanged(nameof(CanModify));
          RaisePropertyChanged(nameof(IsMultipleFilesOptionEnabled));
          _batchOperation.UpdateButtons();
        }
      }
    }

    /// <summary>
    /// Ready, Warning, Canceled and any other unlisted status count as exportable; Finished,
    /// InProcess, Validating and Error do not.
    /// </summary>
    public bool ReadyToExport => Status != BatchStatus.Finished && Status != BatchStatus.InProcess && Status != BatchStatus.Validating && Status != BatchStatus.Error;
    public bool InExporting => Status == BatchStatus.InProcess;

    public string OutputLocation
    {
      get => _outputLocation;
      set => SetProperty(ref _outputLocation, value);
    }

    /// <summary>
    /// A null preset, or a type not listed here such as MP4SmartPlayer, maps to ".mp4".
    /// </summary>
    public string Extension => SelectedPreset?.Type switch
    {
      ExporterFileType.GIF => ".gif",
      ExporterFileType.M4A=> ".m4a",
      ExporterFileType.WebM => ".webm",
      _ => ".mp4",
    };

    public string SourceFileName => Path.GetFileName(SourceFilePath);

    public string SourceFilePath
    {
      get => _sourceFilePath;
      set
      {
        if (SetProperty(ref _sourceFilePath, value))
          RaisePropertyChanged(nameof(SourceFileName));
      }
    }

    public bool IsSelected
    {
      get => _isSelected;
      set => SetProperty(ref _isSelected, value);
    }

    public ObservableCollection<ExporterPreset> Presets { get; }

    public ExporterPreset SelectedPreset
    {
      get => _selectedPreset;
      set
      {
        // A new preset can change the extension, file versus folder output and the
        // interactive-features warning. The path is therefore recomputed, and the status is
        // recomputed once validation has run. The choice is then saved to the dialog config for
        // the next item.
        if (SetProperty(ref _selectedPreset, value))
        {
          RaisePropertyChanged(nameof(IsMultipleFilesOptionEnabled));
          DecideOutputLocation();

          if (Status != BatchStatus.Validating)
            RecalculateErrorAndWarningStatus();

          _batchDialogConfig.LastUsedExporterPreset = SelectedPreset;
          _batchDialogConfig.LastUsedPreset = ExporterPresetsService.GetSavedPresetName(SelectedPreset);
        }
      }
    }

    /// <summary>
    /// ErrorText is assigned first, so the message is already in place when the Status change
    /// raises its properties and calls UpdateButtons.
    /// </summary>
    private void SetStatus(string errorText, BatchStatus status)
    {
      ErrorText = errorText;
      Status = status;
    }

    /// <summary>
    /// Checks conditions in priority order and stops at the first hit: project errors, then
    /// output-location errors, then warnings, else Ready. For example, a project with offline media
    /// saved to an unreadable folder reports the unauthorized-access error, not the missing-media
    /// warning.
    /// </summary>
    private void RecalculateErrorAndWarningStatus()
    {
      if (HasFlag(_batchProjectStatus, BatchProjectState.InvalidProject))
      {
        SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project, BatchStatus.Error);
        return;
      }
      if (HasFlag(_batchProjectStatus, BatchProjectState.InvalidProjectVersion))
      {
        SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project_Version, BatchStatus.Error);
        return;
      }
      if (HasFlag(_batchProjectStatus, BatchProjectState.EmptyTimeline))
      {
        SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project_Duration, BatchStatus.Error);
        return;
      }
      if (_outputLocationError == BatchOutputLocationError.IOException)
      {
        SetStatus(Resources.IDS_BatchDialog_Error_OutputLocation_IO, BatchStatus.Error);
        return;
      }
      if (_outputLocationError == BatchOutputLocationError.UnauthorizedAccessException)
      {
        SetStatus(Resources.IDS_BatchDialog_Error_OutputLocation_UnauthorizedAccess, BatchStatus.Error);
        return;
      }
      if (HasFlag(_batchProjectStatus, BatchProjectState.HasOfflineMedia))
      {
        SetStatus(Resources.IDS_BatchDialog_Warning_Missing_Source_Files, BatchStatus.Warning);
        return;
      }
      // The interactive-features warning does not apply when the preset is the smart player type.
      if (SelectedPreset.Type != ExporterFileType.MP4SmartPlayer && HasFlag(_batchProjectStatus, BatchProjectState.HasInteractiveFeatures))
      {
        SetStatus(Resources.IDS_BatchDialog_Warning_Interactive_Features, BatchStatus.Warning);
        return;
      }

      SetStatus(string.Empty, BatchStatus.Ready);
    }

    /// <summary>
    /// Finished or running items are not revalidated. The bitmask and marker flag are stored before
    /// the path and status steps, because ExportToFolder and the multiple-files option depend on
    /// HasMarkers.
    /// </summary>
    public async Task CheckProjectStateAsync(CancellationToken token)
    {
      if (Status == BatchStatus.Finished || Status == BatchStatus.InProcess)
        return;

      _batchProjectStatus = await _batchProjectChecker.CheckProjectStateAsync(SourceFilePath, token);
      _hasMarkers = HasFlag(_batchProjectStatus, BatchProjectState.HasMarkers);

      RaisePropertyChanged(nameof(IsMultipleFilesOptionEnabled));
      DecideOutputLocation();
      RecalculateErrorAndWarningStatus();
    }

    /// <summary>
    /// The stale location error is cleared first; the helper called next sets it again if listing
    /// OutputFolder fails. ExportToFolder chooses between a directory name, for smart-player or
    /// multi-file output, and a file path ending in Extension.
    /// </summary>
    public void DecideOutputLocation()
    {
      _outputLocationError = BatchOutputLocationError.NoError;
      OutputLocation = ExportToFolder ? GetNonCollidingFolderPath() : GetNonCollidingFilePath();
    }

    /// <summary>
    /// Collects names already taken by other unfinished batch items with the same folder and preset
    /// type, plus existing subfolders of OutputFolder, all starting with the source name.
    /// UniqueNameFromCollectionGenerator then returns a free name. If the listing throws, only the
    /// batch names count and the error is kept for the status.
    /// </summary>
    private string GetNonCollidingFolderPath()
    {
      var sourceFileName = Path.GetFileNameWithoutExtension(SourceFilePath);
      var fileNames = Enumerable.Empty<string>();

      // check in batch. If something is collided the collection is not empty
      fileNames = _batchOperation.BatchItems
        .Where(bi => bi.OutputFolder == OutputFolder
                    && bi.SelectedPreset.Type == SelectedPreset.Type
                    && bi.Status != BatchStatus.Finished
                    && bi != this
                    && Path.GetFileName(bi.OutputLocation).StartsWith(sourceFileName))
        .Select(bi => Path.GetFileName(bi.OutputLocation));

      try
      {
        // check existing destination folders
        fileNames = fileNames.Concat(_directory.GetDirectories(OutputFolder)
          .Where(dir => Path.GetFileName(dir).StartsWith(sourceFileName))
          .Select(Path.GetFileName));
      }
      catch (IOException)
      {
        _outputLocationError = BatchOutputLocationError.IOException;
      }
      catch (UnauthorizedAccessException)
      {
        _outputLocationError = BatchOutputLocationError.UnauthorizedAccessException;
      }

      var uniqueFolderName = UniqueNameFromCollectionGenerator.GetUniqueName(sourceFileName, fileNames);
      return Path.Combine(OutputFolder, uniqueFolderName);
    }

    /// <summary>
    /// Works like the folder variant but compares names without extensions, and counts only disk
    /// files whose lower-cased extension equals Extension. So an existing demo.gif does not block
    /// demo.mp4. The extension is appended after the unique base name is chosen.
    /// </summary>
    private string GetNonCollidingFilePath()
    {
      var sourceFileName = Path.GetFileNameWithoutExtension(SourceFilePath);
      var fileNames = Enumerable.Empty<string>();

      // check in batch. If something is collided the collection is not empty 
      fileNames = _batchOperation.BatchItems
        .Where(bi => bi.OutputFolder == OutputFolder
                    && bi.SelectedPreset.Type == SelectedPreset.Type
                    && bi.Status != BatchStatus.Finished
                    && bi != this
                    && Path.GetFileNameWithoutExtension(bi.OutputLocation).StartsWith(sourceFileName))
        .Select(bi => Path.GetFileNameWithoutExtension(bi.OutputLocation));

      try
      {
        //check filesystem
        fileNames = fileNames.Concat(_directory.GetFiles(OutputFolder)
          .Where(f => Path.GetExtension(f).ToLower() == Extension && Path.GetFileNameWithoutExtension(f).StartsWith(sourceFileName))
          .Select(Path.GetFileNameWithoutExtension));
      }
      catch (IOException)
      {
        _outputLocationError = BatchOutputLocationError.IOException;
      }
      catch (UnauthorizedAccessException)
      {
        _outputLocationError = BatchOutputLocationError.UnauthorizedAccessException;
      }

      var uniqueName = UniqueNameFromCollectionGenerator.GetUniqueName(sourceFileName, fileNames);

      // Extension comes from the current preset, so the path stays consistent only while the
      // preset is unchanged; the SelectedPreset setter recomputes it.
      return Path.Combine(OutputFolder, uniqueName) + Extension;
    }

    /// <summary>
    /// Must test the same kind of entry that DecideOutputLocation built, so it follows
    /// ExportToFolder exactly as the path builder does.
    /// </summary>
    public bool ExistsOnDisk() => ExportToFolder
        ? _directory.Exists(OutputLocation)
        : _file.Exists(OutputLocation);
      
    /// <summary>
    /// An empty result from the folder dialog means the user cancelled. CanModify is checked after
    /// the dialog returns, so a status change during the dialog still blocks the edit.
    /// </summary>
    private void ChangeOutputLocation()
    {
      var selectedFolder = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(OutputFolder, _batchExporterService.BatchWindow);

      if (string.IsNullOrEmpty(selectedFolder)) //cancel
        return;

      if (!CanModify)
      {
        _reusableDialogWrapper.ShowModal(Resources.IDS_BatchDialog_Header, string.Format(Resources.IDS_BatchDialog_CannotChangeOutputLocation, "Camtasia Editor"), Resources.IDS_OK, MessageBoxContentImage.Error);
        return;
      }
      // The chosen folder also becomes the default for later items through the config.
      OutputFolder = selectedFolder;
      _batchDialogConfig.LastUsedOutputFolder = OutputFolder;
      DecideOutputLocation();
      if (Status != BatchStatus.Validating)
        RecalculateErrorAndWarningStatus();
    }

    public bool WantToProduceMultipleFiles
    {
      get => _wantToProduceMultipleFiles;
      set
      {
        // Toggling can switch between folder and file output, so the path is recomputed; the
        // status is not recalculated here.
        if (SetProperty(ref _wantToProduceMultipleFiles, value))
        {
          DecideOutputLocation();
        }
      }
    }

    public bool IsMultipleFilesOptionEnabled => CanProduceMultipleFiles && CanModify;

    /// <summary>
    /// Requires the source's lower-cased extension to equal the project extension tested here, a
    /// preset other than the smart player type, and markers in the project.
    /// </summary>
    public bool CanProduceMultipleFiles =>
      Path.GetExtension(SourceFileName).ToLower() == ".tscproj" &&
      SelectedPreset.Type != ExporterFileType.MP4SmartPlayer &&
      _hasMarkers;

    public bool IsProducingMultipleFiles => WantToProduceMultipleFiles && CanProduceMultipleFiles;
    /// <summary>
    /// Smart-player presets always export to a folder; other presets do so only when multiple files
    /// are both wanted and possible.
    /// </summary>
    public bool ExportToFolder => SelectedPreset.Type == ExporterFileType.MP4SmartPlayer || IsProducingMultipleFiles;
    
    public bool IsExpanded
    {
      get => _isExpanded;
      set => SetProperty(ref _isExpanded, value);
    }
  }
}
