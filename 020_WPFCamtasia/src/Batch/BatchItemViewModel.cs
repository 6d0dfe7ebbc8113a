/*
 * Holds one queued project in the batch export list: its source path, chosen preset, output
 * location, status and error text, all raised as change notifications for binding. A new item
 * starts in Validating with the first preset selected, which picks a non-colliding output path in
 * the current output folder. CheckProjectStateAsync later stores the checker's verdict and turns
 * it, together with any output-folder error, into a Ready, Warning or Error status with a message.
 * Changing the preset or folder picks the path again and re-derives the status unless the item is
 * still validating. Each status change notifies dependent properties and asks the shared batch
 * operation to refresh its buttons.
 */
using InteropDependencies.Production;
using Prism.Commands;
using Prism.Mvvm;
using SharedManagedTypes.IOHelpers;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using SharedManagedTypes;
using SystemInterface.IO;
using IFile = SystemInterface.IO.IFile;

namespace WPFCamtasia.Batch
{
    public class BatchItemViewModel : BindableBase
    {
        private readonly IBatchProjectChecker _batchProjectChecker;
        private readonly IFileLocator _fileLocator;
        private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IBatchOperation _batchOperation;
        private readonly IBatchExporterService _batchExporterService;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        /// <summary>
        /// Last verdict from the project checker, read by NeedValidating and turned into status
        /// text by RecalculateErrorAndWarningStatus.
        /// </summary>
        private BatchError _errorStatus;
        /// <summary>
        /// Starts at the documents path; only ChangeOutputLocation replaces it with a user-picked
        /// folder.
        /// </summary>
        private string _outputFolder = ProgramInfo.GetCamtasiaDocumentsPath();
        private int _exporterProgress;
        private string _errorText;
        private BatchStatus _status;
        private string _outputLocation;
        private string _sourceFilePath;
        private bool _isSelected;
        private ExporterPreset _selectedPreset;
        /// <summary>
        /// Set by the last DecideOutputLocation when listing the output folder failed, and reset to
        /// NoError at the start of each call.
        /// </summary>
        private BatchOutputLocationError _outputLocationError;

        public DelegateCommand RemoveItemFromQueueCommand { get; }
        public DelegateCommand OpenOutputLocationCommand { get; }
        public DelegateCommand ChangeOutputLocationCommand { get; }

        public BatchItemViewModel(IBatchProjectChecker batchProjectChecker,
            IFileLocator fileLocator,
            ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
            IReusableDialogWrapper reusableDialogWrapper,
            IDirectory directory,
            IFile file,
            string sourceFilepath,
            ObservableCollection<ExporterPreset> presets,
            IBatchOperation batchOperation,
            IBatchExporterService batchExporterService)
        {
            _batchProjectChecker = batchProjectChecker ?? throw new ArgumentNullException(nameof(batchProjectChecker));
            _fileLocator = fileLocator ?? throw new ArgumentNullException(nameof(fileLocator));
            _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper
                                                  ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _batchOperation = batchOperation ?? throw new ArgumentNullException(nameof(batchOperation));
            _batchExporterService = batchExporterService ?? throw new ArgumentNullException(nameof(batchExporterService));
            // SourceFilePath must be set before SelectedPreset, because choosing a preset builds
            // the output name from the source file name.
            SourceFilePath = sourceFilepath ?? throw new ArgumentNullException(nameof(sourceFilepath));
            Presets = presets ?? throw new ArgumentNullException(nameof(presets));
            // Status is set to Validating before the preset is chosen, so the preset setter skips
            // status recalculation until the project check has produced a verdict. This setter
            // already calls _batchOperation, which is why that field is assigned above.
            Status = BatchStatus.Validating;
            // Throws if the preset collection is empty.
            SelectedPreset = Presets[0];

            // RemoveItem takes no argument, so the batch operation decides which item to remove.
            // ObservesProperty re-evaluates the can-execute check whenever Status changes.
            RemoveItemFromQueueCommand = new DelegateCommand(_batchOperation.RemoveItem, () => CanRemove)
                .ObservesProperty(() => Status);

            // Opening the output location is enabled only after a successful export.
            OpenOutputLocationCommand = new DelegateCommand(() => { _fileLocator.LocateFile(OutputLocation); },
                    () => Status == BatchStatus.Finished)
                .ObservesProperty(() => Status);

            ChangeOutputLocationCommand = new DelegateCommand(ChangeOutputLocation, () => CanModify)
                .ObservesProperty(() => Status);
        }

        /// <summary>
        /// True only while validating and with no error recorded yet.
        /// </summary>
        public bool NeedValidating => Status == BatchStatus.Validating && _errorStatus == BatchError.NoError;

        /// <summary>
        /// Output location and preset may not change while exporting or after a finished export.
        /// </summary>
        public bool CanModify => (Status != BatchStatus.InProcess) && (Status != BatchStatus.Finished);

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
                // HasMessage depends on ErrorText, so it is raised only when the text actually
                // changes.
                if (SetProperty(ref _errorText, value))
                {
                    RaisePropertyChanged(nameof(HasMessage));
                }
            }
        }

        public bool HasMessage => !string.IsNullOrEmpty(ErrorText);

        public string BatchStatusString
        {
            get
            {
                // InProcess has no case, so it displays as an empty string.
                switch (Status)
                {
                    case BatchStatus.Ready:
                        return Resources.IDS_BatchDialog_Status_Ready;

                    case BatchStatus.Finished:
                        return Resources.IDS_BatchDialog_Status_Finished;

                    case BatchStatus.Canceled:
                        return Resources.IDS_BatchDialog_Status_Canceled;

                    case BatchStatus.Error:
                        return Resources.IDS_BatchDialog_Status_Error;

                    case BatchStatus.Warning:
                        return Resources.IDS_BatchDialog_Status_Warning;

                    case BatchStatus.Validating:
                        return Resources.IDS_BatchDialog_Status_Validating;
                }

                return string.Empty;
            }
        }

        public BatchStatus Status
        {
            get => _status;
            set
            {
                // Notifications and the button refresh run only when the value really changes,
                // because SetProperty returns false for an equal value.
                if (SetProperty(ref _status, value))
                {
                    RaisePropertyChanged(nameof(BatchStatusString));
                    RaisePropertyChanged(nameof(ReadyToExport));
                    RaisePropertyChanged(nameof(InExporting));
                    RaisePropertyChanged(nameof(CanRemove));
                    RaisePropertyChanged(nameof(CanModify));
                    _batchOperation.UpdateButtons();
                }
            }
        }

        /// <summary>
        /// True for Ready, Canceled and Warning, so items with warnings or a cancelled run can
        /// still be exported.
        /// </summary>
        public bool ReadyToExport => Status != BatchStatus.Finished &&
                                     Status != BatchStatus.InProcess &&
                                     Status != BatchStatus.Validating &&
                                     Status != BatchStatus.Error;

        public bool InExporting => Status == BatchStatus.InProcess;

        public string OutputLocation
        {
            get => _outputLocation;
            set => SetProperty(ref _outputLocation, value);
        }

        public string Extension
        {
            get
            {
                // SmartPlayer and any unknown type fall to .mp4, and so does a null preset.
                switch (SelectedPreset?.Type)
                {
                    case ExporterFileType.Gif:
                        return ".gif";

                    case ExporterFileType.Audio:
                        return ".m4a";

                    default:
                        return ".mp4";
                }
            }
        }

        public string OutputFilePath
        {
            get
            {
                // For file presets OutputLocation is already the full file path. For SmartPlayer,
                // OutputLocation is a folder, so the file goes inside it: a folder Out\Intro with
                // source Intro.proj gives Out\Intro\Intro.mp4.
                if (SelectedPreset?.Type != ExporterFileType.SmartPlayer)
                {
                    return OutputLocation;
                }

                return Path.Combine(OutputLocation, Path.ChangeExtension(SourceFileName, Extension));
            }
        }

        public string SourceFileName => Path.GetFileName(SourceFilePath);

        public string SourceFilePath
        {
            get => _sourceFilePath;
            set
            {
                if (SetProperty(ref _sourceFilePath, value))
                {
                    RaisePropertyChanged(nameof(SourceFileName));
                }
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
                // Reselecting the same preset does nothing, so the output path is not picked
                // again.
                if (!SetProperty(ref _selectedPreset, value))
                {
                    return;
                }

                DecideOutputLocation();
                if (Status != BatchStatus.Validating)
                {
                    RecalculateErrorAndWarningStatus();
                }
            }
        }

        private void SetStatus(string errorText, BatchStatus status)
        {
            ErrorText = errorText;
            Status = status;
        }

        /// <summary>
        /// Checks run in priority order: project errors first, then output-folder errors, then
        /// warnings, and otherwise Ready with the message cleared. The interactive-features warning
        /// is shown only for non-SmartPlayer presets.
        /// </summary>
        private void RecalculateErrorAndWarningStatus()
        {
            if (_errorStatus == BatchError.InvalidCamtasiaProject)
            {
                SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project, BatchStatus.Error);
            }
            else if (_errorStatus == BatchError.EditorVersionMismatch)
            {
                SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project_Version, BatchStatus.Error);
            }
            else if (_errorStatus == BatchError.MaximumAllowedDurationExceeded)
            {
                SetStatus(Resources.IDS_BatchDialog_Error_Invalid_Project_Duration, BatchStatus.Error);
            }
            else if (_outputLocationError == BatchOutputLocationError.IOException)
            {
                SetStatus(Resources.IDS_BatchDialog_Error_OutputLocation_IO, BatchStatus.Error);
            }
            else if (_outputLocationError == BatchOutputLocationError.UnauthorizedAccessException)
            {
                SetStatus(Resources.IDS_BatchDialog_Error_OutputLocation_UnauthorizedAccess, BatchStatus.Error);
            }
            else if (_errorStatus == BatchError.ExportSourceMissing)
            {
                SetStatus(Resources.IDS_BatchDialog_Warning_Missing_Source_Files, BatchStatus.Warning);
            }
            else if (SelectedPreset.Type != ExporterFileType.SmartPlayer && _errorStatus == BatchError.ProjectHasInteractiveFeatures)
            {
                SetStatus(Resources.IDS_BatchDialog_Warning_Interactive_Features, BatchStatus.Warning);
            }
            else
            {
                SetStatus(string.Empty, BatchStatus.Ready);
            }
        }

        public string OutputFolder
        {
            get => _outputFolder;
            set => SetProperty(ref _outputFolder, value);
        }

        public async Task CheckProjectStateAsync(CancellationToken token)
        {
            // Finished or running items keep their status; a new check would overwrite it.
            if (Status == BatchStatus.Finished || Status == BatchStatus.InProcess)
            {
                return;
            }

            // The checker runs on a thread-pool task, and the verdict is applied once it returns.
            _errorStatus = await _batchProjectChecker.CheckProjectStateAsync(SourceFilePath, token);
            RecalculateErrorAndWarningStatus();
        }

        public void DecideOutputLocation()
        {
            _outputLocationError = BatchOutputLocationError.NoError;
            // Clearing OutputLocation first keeps this item's own previous path from counting as a
            // collision in the scan over the batch items, because an empty name fails the
            // StartsWith filter.
            OutputLocation = string.Empty;
            OutputLocation = SelectedPreset.Type == ExporterFileType.SmartPlayer
                ? GetNonCollidingFolderPath()
                : GetNonCollidingFilePath();
        }

        /// <summary>
        /// Gathers folder names that start with the source file name, both from unfinished queued
        /// items with the same folder and preset type and from existing subfolders on disk.
        /// GetUniqueName then picks a name that avoids them. The queued-item part is a deferred
        /// query that runs only when GetUniqueName enumerates it.
        /// </summary>
        private string GetNonCollidingFolderPath()
        {
            var sourceFileName = Path.GetFileNameWithoutExtension(SourceFilePath);
            var existingNames = Enumerable.Empty<string>();

            existingNames = existingNames.Concat(_batchOperation.BatchItems
                .Where(bi => 
                    bi.OutputFolder == OutputFolder 
                    && bi.SelectedPreset.Type == SelectedPreset.Type 
                    && bi.Status != BatchStatus.Finished
                    && Path.GetFileName(bi.OutputLocation).StartsWith(sourceFileName))
                .Select(bi => Path.GetFileName(bi.OutputLocation)));

            try
            {
                // GetDirectories runs right away as an argument, so its exceptions are caught
                // here. On failure, disk names are left out and the error flag is set for status
                // recalculation.
                existingNames = existingNames.Concat(
                    _directory.GetDirectories(OutputFolder)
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

            var name = UniqueNameFromCollectionGenerator.GetUniqueName(sourceFileName, existingNames);
            return Path.Combine(OutputFolder, name);
        }

        /// <summary>
        /// Same scheme as the folder version, but names are compared without extensions. Disk files
        /// count only when their lower-cased extension equals this preset's Extension, and the
        /// chosen name gets Extension appended.
        /// </summary>
        private string GetNonCollidingFilePath()
        {
            var sourceFileName = Path.GetFileNameWithoutExtension(SourceFilePath);
            var existingNames = Enumerable.Empty<string>();

            existingNames = existingNames.Concat(_batchOperation.BatchItems
                .Where(bi => 
                    bi.OutputFolder == OutputFolder 
                    && bi.SelectedPreset.Type == SelectedPreset.Type 
                    && bi.Status != BatchStatus.Finished
                    && Path.GetFileNameWithoutExtension(bi.OutputLocation).StartsWith(sourceFileName))
                .Select(bi => Path.GetFileNameWithoutExtension(bi.OutputLocation)));

            try
            {
                existingNames = existingNames.Concat(
                    _directory.GetFiles(OutputFolder)
                        .Where(f => Path.GetExtension(f).ToLower() == Extension &&
                                    Path.GetFileNameWithoutExtension(f).StartsWith(sourceFileName))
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

            var name = UniqueNameFromCollectionGenerator.GetUniqueName(sourceFileName, existingNames);
            return Path.Combine(OutputFolder, name) + Extension;
        }

        /// <summary>
        /// SmartPlayer outputs are checked as directories, all others as files.
        /// </summary>
        public bool ExistsOnDisk() => SelectedPreset.Type == ExporterFileType.SmartPlayer ? _directory.Exists(OutputLocation) : _file.Exists(OutputLocation);

        private void ChangeOutputLocation()
        {
            // The dialog is opened with the batch window as its owner. An empty or null result
            // means the user cancelled.
            var folder = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(OutputFolder, _batchExporterService.BatchWindow);
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }

            // CanModify is checked again after the folder dialog returns, because the status can
            // change while the dialog is open.
            if (!CanModify)
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_BatchDialog_Header, 
                    string.Format(Resources.IDS_BatchDialog_CannotChangeOutputLocation, "Camtasia"),
                    Resources.IDS_OK, 
                    MessageBoxContentImage.Warning);
                return;
            }

            OutputFolder = folder;
            DecideOutputLocation();
            // As in the preset setter, while validating the status is left for
            // CheckProjectStateAsync to set.
            if (Status != BatchStatus.Validating)
            {
                RecalculateErrorAndWarningStatus();
            }
        }
    }
}
