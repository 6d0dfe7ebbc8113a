/*
 * Drives the export dialog. The user picks a file name, a folder and one of five output file
 * types, each carrying its own settings and last-used preset. The primary button produces the
 * media into a temporary file, moves it to the final path and reports the outcome. Presets and
 * file types are linked both ways: selecting a file type asks the presets view model to select
 * that type's last preset, and a preset change calls back into SwitchToPreset, which switches the
 * type and loads the preset's settings. Initialize rebuilds everything from config and defaults
 * unless the dialog is reopening after a cancelled production or a state copy. The chosen folder
 * and preset are written to config once validation passes and before production starts.
 */
using InteropDependencies.Project;
using NeverTranslateNS;
using Newtonsoft.Json;
using Prism.Commands;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Exporter.Watermark;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Processes;
using ProgramInfoClass = WPFSharedFiles.ProgramInfo;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// The dialog view model holding the export target (name, folder, type) and running production.
    /// The injected file-type instances are the same objects stored in FileTypeCollection, so a
    /// change made through either reference affects both.
    /// </summary>
    public class ExporterDialogViewModel : ReusableDialogViewModel, ISupportsInitialize
    {
        private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
        private readonly IProjectPathProvider _projectPathProvider;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IDirectory _directory;
        private readonly IExporterFileManager _exporterFileManager;
        private readonly MP4FileType _mp4FileType;
        private readonly MP4SmartPlayerFileType _mp4SmartPlayerFileType;
        private readonly GIFFileType _gifFileType;
        private readonly M4AFileType _m4aFileType;
        private readonly WebMFileType _webmFileType;
        private readonly IFileLocator _fileLocator;
        private readonly IFile _fileWrapper;
        private readonly IErrorLogger _errorLogger;
        private readonly IProcessManager _processManager;
        private readonly IProductionExceptionDisplayer _productionExceptionDisplayer;
        private readonly IExporterAnalyticsEventTracker _exporterAnalyticsEventTracker;
        private readonly IExporterConfig _config;
        private readonly IExporterPresetsService _exporterPresetsService;
        private readonly IProductionProjectProvider _productionProjectProvider;
        public DelegateCommand BrowseForFolderCommand { get; }
        public ExporterPresetsViewModel PresetsViewModel { get; set; }
        public ExporterWatermarkViewModel WatermarkViewModel { get; set; }

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The
        /// constructor also sets the dialog's texts and automation IDs, wires the preset callback,
        /// and builds FileTypeCollection with MP4 first as the starting type.
        /// </summary>
        public ExporterDialogViewModel(IExporterConfig config, ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
            IProjectPathProvider projectPathProvider, IDirectory directory, IExporterFileManager exporterFileManager, IReusableDialogWrapper reusableDialogWrapper,
            MP4FileType mp4FileType, MP4SmartPlayerFileType mp4SmartPlayerFileType, GIFFileType gifFileType, M4AFileType m4aFileType, WebMFileType webmFileType, IFileLocator fileLocator,
            IErrorLogger errorLogger, IFile fileWrapper, IProcessManager processManager, IExporterAnalyticsEventTracker exporterAnalyticsEventTracker,
            IProductionExceptionDisplayer productionExceptionDisplayer, ExporterPresetsViewModel presetsVM, IExporterPresetsService exporterPresetsService,
            ExporterWatermarkViewModel exporterWatermarkViewModel, IProductionProjectProvider ProductionProjectProvider)
        {
            _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
            _projectPathProvider = projectPathProvider ?? throw new ArgumentNullException(nameof(projectPathProvider));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _exporterFileManager = exporterFileManager ?? throw new ArgumentNullException(nameof(exporterFileManager));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _fileLocator = fileLocator ?? throw new ArgumentNullException(nameof(fileLocator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _processManager = processManager ?? throw new ArgumentNullException(nameof(processManager));
            _productionExceptionDisplayer = productionExceptionDisplayer ?? throw new ArgumentNullException(nameof(productionExceptionDisplayer));
            _exporterAnalyticsEventTracker = exporterAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exporterAnalyticsEventTracker));
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
            WatermarkViewModel = exporterWatermarkViewModel ?? throw new ArgumentNullException(nameof(exporterWatermarkViewModel));

            _mp4FileType = mp4FileType ?? throw new ArgumentNullException(nameof(mp4FileType));
            _mp4SmartPlayerFileType = mp4SmartPlayerFileType ?? throw new ArgumentNullException(nameof(mp4SmartPlayerFileType));
            _gifFileType = gifFileType ?? throw new ArgumentNullException(nameof(gifFileType));
            _m4aFileType = m4aFileType ?? throw new ArgumentNullException(nameof(m4aFileType));
            _webmFileType = webmFileType ?? throw new ArgumentNullException(nameof(webmFileType));

            PresetsViewModel = presetsVM ?? throw new ArgumentNullException(nameof(presetsVM));

            BrowseForFolderCommand = new DelegateCommand(BrowseForFolder);

            HeaderText = Resources.IDS_Export_Dialog_Header;
            EnablePrimaryButtonAsDefault = false;
            PrimaryButtonText = Resources.IDS_Export_Dialog_Export_Button;
            SecondaryButtonText = Resources.IDS_Cancel;
            // Automation IDs are wrapped with NeverTranslate because they are identifiers, not
            // display text.
            PrimaryButtonAutomationID = "t-ExportButton".NeverTranslate();
            ReusableDialogAutomationID = "t-ExporterDialog".NeverTranslate();

            // Preset changes in the presets view model call SwitchToPreset; this is how picking a
            // preset of another type changes FileType.
            PresetsViewModel.PresetChanged = new PresetsChangedCallback(SwitchToPreset);

            // Index 0 of this list (MP4) becomes the initial FileType.
            FileTypeCollection = [_mp4FileType, _gifFileType, _m4aFileType, _mp4SmartPlayerFileType, _webmFileType ];

            // Assigned through the backing field because the FileType setter reads the current
            // FileType, which is still null here, to store its LastPreset.
            _fileType = FileTypeCollection[0];
        }

        #region Settings persistence

        /// <summary>
        /// Copies state from an earlier instance of this dialog so it reopens as the user left it:
        /// the same file-type objects, presets and watermark view models, name, folder and advanced
        /// flag. It also sets ReopenAfterProductionProgressCancel, so the next Initialize call
        /// returns without resetting these values.
        /// </summary>
        public void InitializeSavedState(ExporterDialogViewModel vm)
        {
            // FileTypeCollection has no setter, so it is refilled in place. The readonly per-type
            // fields are not reassigned and keep referring to the objects injected into this
            // instance.
            FileTypeCollection.Clear();
            FileTypeCollection.AddRange(vm.FileTypeCollection);

            PresetsViewModel = vm.PresetsViewModel;
            WatermarkViewModel = vm.WatermarkViewModel;

            // Re-points the copied presets view model's callback at this instance, so preset
            // changes now switch this dialog's FileType.
            PresetsViewModel.PresetChanged = new PresetsChangedCallback(SwitchToPreset);

            FileFolder = vm.FileFolder;
            FileName = vm.FileName;
            ReopenAfterProductionProgressCancel = true;
            ShowAdvancedSettings = vm.ShowAdvancedSettings;
            // Set through the field so the setter neither stores the old type's LastPreset nor
            // executes a preset selection.
            _fileType = vm.FileType;
        }

        /// <summary>
        /// Runs a full fresh set-up in this order: default name and folder, presets and watermark,
        /// each file type's Initialize, each type's LastPreset from the defaults, the current
        /// type's preset, and finally the settings saved last time.
        /// </summary>
        private void InitializeBase()
        {
            // The name comes from the project file and the folder from the last-used export
            // folder; see the two helpers below.
            FileName = GetInitialFileName();
            FileFolder = GetInitialFolder();

            // work flow: initialize base before initialize file type 
            // call PresetsViewModel.Initialize cause FileType.LastPreset to be null.
            // Because of this, set PresetsViewModel.SelectedPreset to be FileType.LastPreset in SwitchToPreset event handler will cause crash.
            // To avoid this, move initialize PresetsViewModel to before any fileType initialize.
            PresetsViewModel.Initialize();
            WatermarkViewModel.Initialize();

            // Every type reports its setting edits through Setting_PropertyChanged, which re-runs
            // preset selection.
            _mp4FileType.Initialize(Setting_PropertyChanged);
            _m4aFileType.Initialize(Setting_PropertyChanged);
            _gifFileType.Initialize(Setting_PropertyChanged);
            _mp4SmartPlayerFileType.Initialize(Setting_PropertyChanged);
            _webmFileType.Initialize(Setting_PropertyChanged);

            //These code used to be at the PropertyChanged event handler of FileType, but cause FileType.LastPreset value re-assigned during PresetsViewModel.Initialize(),
            //this will cause the fileType.LastPreset value not restored. So in the Setting_PropertyChanged, we cannot use FileType.LastPreset
            _mp4FileType.LastPreset = PresetsViewModel.DefaultPresets.First(s => s.Type == ExporterFileType.MP4);
            // First throws InvalidOperationException if DefaultPresets lacks an entry for a type,
            // so the defaults must hold a preset of each of the five types.
            _m4aFileType.LastPreset = PresetsViewModel.DefaultPresets.First(s => s.Type == ExporterFileType.M4A);
            _gifFileType.LastPreset = PresetsViewModel.DefaultPresets.First(s => s.Type == ExporterFileType.GIF);
            _mp4SmartPlayerFileType.LastPreset = PresetsViewModel.DefaultPresets.First(s => s.Type == ExporterFileType.MP4SmartPlayer);
            _webmFileType.LastPreset = PresetsViewModel.DefaultPresets.First(s => s.Type == ExporterFileType.WebM);

            // Selects the current type's default preset first; LoadLastTimeSettings can then
            // replace it with the last-used preset named in config.
            PresetsViewModel.SelectedPreset = FileType.LastPreset;
            LoadLastTimeSettings();
        }

        /// <summary>
        /// Any setting change reported by a file type executes SelectPresetCommand with a null
        /// parameter. What that does to the selected preset is decided in the presets view model.
        /// </summary>
        private void Setting_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            PresetsViewModel.SelectPresetCommand.Execute(null);
        }

        /// <summary>
        /// If the reopen flag is set, the call only clears it and keeps the current values. Any
        /// other call runs InitializeBase.
        /// </summary>
        public void Initialize()
        {
            if (ReopenAfterProductionProgressCancel == true)
            {
                // Clearing the flag makes the skip one-shot, so the following Initialize does a
                // full reset.
                ReopenAfterProductionProgressCancel = false;
                return;
            }
            InitializeBase();
        }

        /// <summary>
        /// Opens the native folder picker at the current folder. A null or empty result leaves
        /// FileFolder unchanged.
        /// </summary>
        private void BrowseForFolder()
        {
            var folderPath = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(FileFolder);

            if (string.IsNullOrEmpty(folderPath))
            {
                return;
            }

            FileFolder = folderPath;
        }

        /// <summary>
        /// Uses the project file's name without its extension, for example "Demo" for a project
        /// saved as Demo.xyz. With no project path, it falls back to the localized untitled-project
        /// text.
        /// </summary>
        private string GetInitialFileName()
        {
            var projectPath = _projectPathProvider.GetProjectFilePath();
            if (!string.IsNullOrEmpty(projectPath))
            {
                return Path.GetFileNameWithoutExtension(projectPath);
            }

            return Resources.IDS_Untitled_Project;
        }

        /// <summary>
        /// Prefers the most recently used export folder from config. If that value is blank or the
        /// folder no longer exists, it falls back to ProgramInfo's documents path.
        /// </summary>
        private string GetInitialFolder()
        {
            var folder = _config.MRUExportFolder;

            if (string.IsNullOrWhiteSpace(folder) || !_directory.Exists(folder))
            {
                folder = ProgramInfoClass.GetCamtasiaDocumentsPath();
            }

            return folder;
        }

        #endregion

        /// <summary>
        /// Set when production is cancelled or when state is copied by InitializeSavedState;
        /// Initialize reads it and clears it.
        /// </summary>
        private bool _reopenAfterProductionProgressCancel;
        public bool ReopenAfterProductionProgressCancel
        {
            get => _reopenAfterProductionProgressCancel;
            set => SetProperty(ref _reopenAfterProductionProgressCancel, value);
        }

        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        private string _fileFolder;
        public string FileFolder
        {
            get => _fileFolder;
            set => SetProperty(ref _fileFolder, value);
        }

        /// <summary>
        /// The list object never changes after construction; InitializeSavedState refills it in
        /// place.
        /// </summary>
        public List<FileTypeItem> FileTypeCollection { get; }

        private FileTypeItem _fileType;
        /// <summary>
        /// Before switching, the setter stores the currently selected preset as the outgoing type's
        /// LastPreset. If the type really changes, it runs SelectPresetCommand with the new type's
        /// LastPreset. Example: switching from MP4 with preset A selected to GIF stores A on MP4,
        /// then selects GIF's LastPreset, restoring whatever was last used with GIF.
        /// </summary>
        public FileTypeItem FileType
        {
            get => _fileType;
            set
            {
                // This runs before SetProperty, so it happens on every assignment, including one
                // that leaves the type unchanged.
                FileType.LastPreset = PresetsViewModel.SelectedPreset;
                
                if (SetProperty(ref _fileType, value))
                {
                    PresetsViewModel.SelectPresetCommand.Execute(FileType.LastPreset);
                }
            }
        }

        private bool _showAdvancedSettings;
        /// <summary>
        /// Changes are written straight to config rather than waiting for SaveCurrentSettings;
        /// LoadLastTimeSettings reads the value back.
        /// </summary>
        public bool ShowAdvancedSettings
        {
            get => _showAdvancedSettings;
            set
            {
                if (SetProperty(ref _showAdvancedSettings, value))
                {
                    _config.ShowAdvancedSettings = ShowAdvancedSettings;
                }
            }
        }

        /// <summary>
        /// Appends the type's extension unless FileName already ends with it, compared
        /// case-insensitively. With an extension of ".mp4", "clip" gives "clip.mp4" and "clip.MP4"
        /// stays as it is. Any other extension is kept and the type's extension is added, so
        /// "clip.gif" becomes "clip.gif.mp4".
        /// </summary>
        private string GetExporterFileNameWithExtension()
        {
            // don't append extension if already has
            if (Path.GetExtension(FileName).ToUpperInvariant() != FileType.FileExtension.ToUpperInvariant())
            {
                return FileName + FileType.FileExtension;
            }
            return FileName;
        }

        /// <summary>
        /// Builds the final output path. For the smart player type, this places the file inside the
        /// subfolder named after the file.
        /// </summary>
        public string GetExporterFullFileNameWithPath()
        {
            return Path.Combine(ExporterFolder, GetExporterFileNameWithExtension());
        }

        /// <summary>
        /// For the smart player type, the output goes into a subfolder of FileFolder named after
        /// the file name minus a matching extension. Example: folder D:\Out with name "clip.mp4"
        /// gives D:\Out\clip. Other types write directly into FileFolder.
        /// </summary>
        public string ExporterFolder
        {
            get
            {
                if (FileType.Type == ExporterFileType.MP4SmartPlayer)
                {
                    //if file name has extension, remove it, for matching Camtasia 2019 export path
                    var fileNameWithoutExtension = Path.GetExtension(FileName).ToUpperInvariant() == FileType.FileExtension.ToUpperInvariant() ? Path.GetFileNameWithoutExtension(FileName) : FileName;
                    return Path.Combine(FileFolder, fileNameWithoutExtension);
                }
                return FileFolder;
            }
        }

        /// <summary>
        /// Runs the export. It first shows the unsupported-feature warning (skipped for the smart
        /// player type), then trims and validates the target, calls the base handler and saves
        /// settings. It then hides the parent window and produces into a temporary file inside a
        /// new temp directory. PostProduction moves the result into place, and each exception type
        /// is logged and gets its own response.
        /// </summary>
        protected override void PrimaryButtonHandler()
        {
            var isMP4SmartPlayer = FileType.Type == ExporterFileType.MP4SmartPlayer;
            if (!isMP4SmartPlayer)
            { 
                var canExport = _productionProjectProvider.WarnForUnsupportedFeatures(ExportRoute.Exporter);
                // Returning here leaves the dialog in place with nothing saved.
                if (!canExport) return;
            }

            // Trimmed before validation, so leading or trailing spaces never reach the validated
            // or produced file name.
            FileName = FileName.Trim();

            // A failed validation returns before the base handler runs or any settings are saved.
            if (!_exporterFileManager.ValidateFile(ExporterFolder, GetExporterFileNameWithExtension(), isMP4SmartPlayer))
                return;

            var filePath = GetExporterFullFileNameWithPath();

            // Settings are saved before production, so the folder and preset are remembered even
            // when production later fails or is cancelled.
            base.PrimaryButtonHandler();
            SaveCurrentSettings();

            _productionProjectProvider.HideProductionParentWindow();
            var tempOutputDirectory = _exporterFileManager.CreateTempProductionDirectory();
            // The temp file gets the current type's extension inside the fresh temp directory;
            // PostProduction later deletes that directory by taking the file's parent folder.
            var tempOutputPath = _exporterFileManager.CreateTempProductionFile(tempOutputDirectory, FileType.FileExtension);
            ProductionResult result = ProductionResult.Fail;
            try
            {
                FileType.StartProduction();

                result = FileType.Produce(tempOutputPath);

                _productionProjectProvider.ShowProductionParentWindow();
                // The window is shown again before PostProduction, which uses it as the owner of
                // the finished dialog.
                PostProduction(result, tempOutputPath, filePath);
            }
            catch (ProductionException ex)
            {
                _productionProjectProvider.ShowProductionParentWindow();
                _errorLogger.LogException(ex);
                // If the displayer does not handle the exception, it is rethrown to the caller
                // after logging; the finally block still runs.
                if (!_productionExceptionDisplayer.DisplayException(ex))
                {
                    throw;
                }
            }
            catch (ZipFileFailedException ex)
            {
                _productionProjectProvider.ShowProductionParentWindow();
                _errorLogger.LogException(ex);
                // The warning offers View Media and Open File Location buttons for the output, or
                // for its .html page in the smart player case.
                ShowZipFailedWarning(filePath);
            }
            catch (SEHException ex) //Fail to append media file, usually caused by not enough disk space
            {
                _productionProjectProvider.ShowProductionParentWindow();
                _errorLogger.LogException(ex);
                // For the smart player type, the output folder is deleted before the error message
                // appears.
                if (FileType.Type == ExporterFileType.MP4SmartPlayer)
                {
                    _exporterFileManager.DeleteExporterFolderNoException(ExporterFolder);
                }
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter,
                    string.Format(Resources.IDS_Exporter_Post_Production_Failed, "Camtasia Editor"),
                    Resources.IDS_OK, MessageBoxContentImage.Error);
            }
            catch (Exception ex)
            {
                _productionProjectProvider.ShowProductionParentWindow();
                _errorLogger.LogException(ex);
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter,
                    string.Format(Resources.IDS_Exporter_Post_Production_Failed, "Camtasia Editor"),
                    Resources.IDS_OK, MessageBoxContentImage.Error);
            }
            finally
            {
                // Runs on every exit, including a rethrow, so the parent window is shown again
                // however the export ends.
                _productionProjectProvider.ShowProductionParentWindow();
            }
        }

        /// <summary>
        /// Any result other than success first deletes the temp directory. On success, the file is
        /// moved to its final path; the smart player subfolder is created first. A successful move
        /// is followed by the type's own post-processing, removal of the temp directory, the
        /// finished dialog and analytics. A failed move instead shows a warning pointing at the
        /// temp file. Cancel sets the reopen flag so the next Initialize keeps the current values.
        /// </summary>
        private void PostProduction(ProductionResult result, string tempFilePath, string outputFilePath)
        {
            if (result != ProductionResult.Success)
            {
                // The temp file's parent folder is the directory made by
                // CreateTempProductionDirectory.
                _exporterFileManager.DeleteTempDirectory(Path.GetDirectoryName(tempFilePath));
            }
            switch (result)
            {
                case ProductionResult.Success:
                    var smartPlayerUsed = FileType.Type == ExporterFileType.MP4SmartPlayer;

                    if (smartPlayerUsed)
                    {
                        _exporterFileManager.CreateExporterFolder(ExporterFolder);
                    }

                    // A false result keeps the temp directory, so HandleMoveFileFail can point the
                    // user at the produced file still inside it.
                    if (_exporterFileManager.MoveFileWithRetry(tempFilePath, outputFilePath))
                    {
                        // Runs after the move but before the temp directory is deleted, with both
                        // the temp and final paths.
                        FileType.PostProduction(tempFilePath, outputFilePath);
                        _exporterFileManager.DeleteTempDirectory(Path.GetDirectoryName(tempFilePath));
                        HandleMoveFileSuccess(outputFilePath);
                        // Default settings are used for every type except smart player. For that
                        // type, the with expression adds its flags: quizzing and table of contents
                        // count only when the content exists and the option is enabled.
                        var smartPlayerSettings = new SmartPlayerSettings();

                        if (FileType is MP4SmartPlayerFileType mP4SmartPlayerFileType)
                        {
                            smartPlayerSettings = smartPlayerSettings with
                            {
                                SmartPlayerIncluded = true,
                                Scorm = mP4SmartPlayerFileType.SmartPlayerSettings.SmartPlayerData.IsUseScorm,
                                Quizzing = mP4SmartPlayerFileType.SmartPlayerSettings.SmartPlayerOptionsData.HasQuizzes && mP4SmartPlayerFileType.SmartPlayerSettings.SmartPlayerOptionsData.EnableQuizzing,
                                Toc = mP4SmartPlayerFileType.SmartPlayerSettings.SmartPlayerOptionsData.HasMarkers && mP4SmartPlayerFileType.SmartPlayerSettings.SmartPlayerOptionsData.EnableTableOfContents
                            };
                        }

                        _exporterAnalyticsEventTracker.TrackMediaExported(outputFilePath, smartPlayerSettings);
                        _exporterAnalyticsEventTracker.ExportedFileType(FileType.Type);
                        _exporterAnalyticsEventTracker.ExportedUsingGPU(FileType);
                        _exporterAnalyticsEventTracker.ExportedUsingWatermark(FileType.Type, WatermarkViewModel.IncludeWatermark);
                    }
                    else
                    {
                        HandleMoveFileFail(tempFilePath);
                    }

                    break;
                case ProductionResult.Cancel:
                    // Makes the next Initialize skip the reset so the dialog keeps the user's
                    // choices.
                    ReopenAfterProductionProgressCancel = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For the smart player type, both buttons target the .html file beside the output
        /// (clip.mp4 gives clip.html). For other types, they target the output file itself.
        /// </summary>
        private void ShowZipFailedWarning(string filepath)
        {
            var htmlPath = Path.ChangeExtension(filepath, ".html".NeverTranslate());
            string fileNameToPlay = FileType.Type == ExporterFileType.MP4SmartPlayer ? htmlPath : filepath;
            _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter,
                string.Format(Resources.IDS_Exporter_Zipping_Scorm_Files_Failed, "Camtasia Editor"),
                "t-ZipFailedWarningDialog".NeverTranslate(),
                Resources.IDS_Close, Resources.IDS_Exporter_View_Media, Resources.IDS_Exporter_Open_File_Location,
                MessageBoxContentImage.Warning, null, () => PlayFile(fileNameToPlay), () => _fileLocator.LocateFile(fileNameToPlay));
        }

        /// <summary>
        /// Uses the same target choice as the zip warning, except that the .html path is used only
        /// when it exists on disk. The dialog is owned by the production parent window.
        /// </summary>
        private void HandleMoveFileSuccess(string filepath)
        {
            var htmlPath = Path.ChangeExtension(filepath, ".html".NeverTranslate());
            string fileNameToPlay = FileType.Type == ExporterFileType.MP4SmartPlayer && _fileWrapper.Exists(htmlPath) ? htmlPath : filepath;
            Window parentWindow = _productionProjectProvider.ProductionParentWindow();
            _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Exporter,
                Resources.IDS_Exporter_Export_Finished_Message,
                "t-MoveFileSuccessDialog".NeverTranslate(),
                Resources.IDS_Close, Resources.IDS_Exporter_View_Media, Resources.IDS_Exporter_Open_File_Location,
                MessageBoxContentImage.Success, null, () => PlayFile(fileNameToPlay), () => _fileLocator.LocateFile(fileNameToPlay));
        }

        /// <summary>
        /// Here filepath is the temp file, so Open File Location points to where the media was left
        /// after the move failed.
        /// </summary>
        private void HandleMoveFileFail(string filepath)
        {
            var message = string.Format(Resources.IDS_Exporter_Export_Location_Updated_Message, "Camtasia Editor");
            _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, message,
                "t-MoveFileFailedDialog".NeverTranslate(),
                Resources.IDS_Exporter_Open_File_Location, Resources.IDS_Close,
                MessageBoxContentImage.Warning, () => _fileLocator.LocateFile(filepath), null);
        }

        /// <summary>
        /// Opens the file with its shell-associated program through UseShellExecute. A missing file
        /// shows an error dialog, and a failure to start is only logged.
        /// </summary>
        private void PlayFile(string path)
        {
            if (!_fileWrapper.Exists(path))
            {
                var message = string.Format(Resources.IDS_File_Not_Found, path);
                _reusableDialogWrapper.ShowModal(message, MessageBoxContentImage.Error);
                return;
            }

            try
            {
                var info = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = path,
                    UseShellExecute = true
                };

                _processManager.Start(info);
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Restores the advanced-settings flag and the last-used preset name from config.
        /// LoadLastPreset receives the stored name and decides how to apply it.
        /// </summary>
        private void LoadLastTimeSettings()
        {
            ShowAdvancedSettings = _config.ShowAdvancedSettings;
            PresetsViewModel.LoadLastPreset(_config.LastUsedPreset);
        }

        /// <summary>
        /// Persists the folder, the preset name and the watermark. When no preset is selected, the
        /// current file type's settings are saved through the presets service instead.
        /// </summary>
        private void SaveCurrentSettings()
        {
            _config.MRUExportFolder = FileFolder;
            _config.LastUsedPreset = ExporterPresetsService.GetSavedPresetName(PresetsViewModel.SelectedPreset);
            if (PresetsViewModel.SelectedPreset == null)
            {
                _exporterPresetsService.SaveCurrentSettings(FileType);
            }

            WatermarkViewModel.SaveWatermark();
        }

        /// <summary>
        /// Callback from the presets view model, and a null preset does nothing. Otherwise, the
        /// type matching preset.Type becomes FileType through the backing field, so the setter's
        /// preset selection does not run; First throws if no type matches. When the type changes,
        /// the selected preset is first stored as the outgoing type's LastPreset. The preset's
        /// settings are then loaded into the type.
        /// </summary>
        private void SwitchToPreset(ExporterPreset? preset)
        {
            if (preset != null)
            {
                //swith to the file type of the selected preset
                var fileType = FileTypeCollection.First(t => t.Type == preset.Type);
                if (fileType != FileType)
                {
                    FileType.LastPreset = PresetsViewModel.SelectedPreset;
                    _fileType = fileType;
                }
                // Raised even when the type is unchanged, so bindings refresh before the new
                // settings load.
                OnPropertyChanged(nameof(FileType));
                FileType.LoadSettings(preset.TypeSettings);
                if (FileType is MP4SmartPlayerFileType mp4SmartPlayerFileType)
                {
                    //set the Witdh or Height according to the Aspect Ratio
                    mp4SmartPlayerFileType.SmartPlayerSettings.UpdateEmbedSizeAfterLoadingPreset(
                        mp4SmartPlayerFileType.DimensionSetting.DimensionData.Width,
                        mp4SmartPlayerFileType.DimensionSetting.DimensionData.Height);
                }
            }
        }
    }
}
