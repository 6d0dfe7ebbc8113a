/*
 * Loads the advanced preferences from two stores into bindable properties: the managed editor
 * config and native config values read through the editor interop. Users edit these properties,
 * and AdvancedChoicesFromUI copies them into a PreferencesAdvancedProperties snapshot.
 * LoadAdvancedSettings must run after RenderLibModeOptions exists, because the GPU step clears and
 * refills that collection. RenderOptionFromModel records the loaded GPU choice so the setter can
 * later show a hint when the user picks a different one. Proxy cache sizes and free space are
 * whole gigabytes, measured on the drive that holds the proxy folder.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EditionConstantsCS;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.Registry;
using SystemInterface.IO;
using WPFCamtasia.ViewModel.PreferencesAdvancedViewModelHelperClasses;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Logging;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.DeploymentTool;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ViewModel
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Cyclometric complexity is 7 and Max Coupling is 21")]
    internal class PreferencesAdvancedViewModel : ViewModelBase
    {
        /// <summary>
        /// Upper bound on the length of a chosen temp folder path; longer paths are rejected in
        /// BrowseForTempDataStoreFolder.
        /// </summary>
        private const int MaxPathLengthForTempFolder = 180;
        /// <summary>
        /// Native TipsEnabled value meaning all tips are on; 0 means all off, and any other value
        /// means only some.
        /// </summary>
        private const int NATIVE_TIPS_ALL_ENABLED = int.MaxValue;
        private const double _gigaBytes = 1024*1024*1024;

        private readonly IEditorInterop _EditorInterop;
        private readonly IEditorConfig _ManagedConfig;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IPreferencesDialog _PreferencesDialog;
        private readonly IPath _path;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
        private readonly ICamtasiaFeatureManager _featureManager;
        private readonly IEditionConstantsWrapper _editionConstantsWrapper;
        /// <summary>
        /// Choice captured at the end of RenderOptionFromModel and compared with later choices to
        /// decide whether the hardware acceleration hint shows.
        /// </summary>
        private RenderOption _InitialRenderLibModeChoice;
        /// <summary>
        /// While false, RenderLibModeChoice changes are treated as loading and do not touch the
        /// hint flag.
        /// </summary>
        private bool _RenderLibModeInitialized;

        public PreferencesAdvancedViewModel(IPreferencesDialog preferencesDialog, IEditorInterop editorInterop, IEditorConfig managedConfig, IPath path, IReusableDialogWrapper reusableDialogWrapper, IDeploymentSwitchProvider deploymentSwithProvider, ICamtasiaFeatureManager featureManager, IEditionConstantsWrapper editionConstantsWrapper)
        {
            _PreferencesDialog = preferencesDialog ?? throw new ArgumentNullException(nameof(preferencesDialog));
            _EditorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _ManagedConfig = managedConfig ?? throw new ArgumentNullException(nameof(managedConfig));
            _path = path ?? throw new ArgumentNullException(nameof(path));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _deploymentSwitchProvider = deploymentSwithProvider ?? throw new ArgumentNullException(nameof(deploymentSwithProvider));
            _featureManager = featureManager ?? throw new ArgumentNullException(nameof(featureManager));
            _editionConstantsWrapper = editionConstantsWrapper ?? throw new ArgumentNullException(nameof(editionConstantsWrapper));
            // Created before LoadAdvancedSettings because RenderOptionFromModel clears and fills
            // this collection.
            RenderLibModeOptions = new ObservableCollection<RenderOption>();
            LoadAdvancedSettings();
        }

        /// <summary>
        /// Public so the properties can be re-read from config later, which replaces any unsaved
        /// edits.
        /// </summary>
        public void LoadAdvancedSettings()
        {
            EnableAutomaticUpdateCheck = _ManagedConfig.UpdaterConfig.EnableAutomaticUpdateCheck;

            // all logic to determine which GPU option to show is kept in WWE
            RenderOptionFromModel();
            TempDataStoreDirectory = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.TempDataStorePath);
            ShowAdvancedToolTips = _ManagedConfig.GeneralConfig.ShowAdvancedToolTips;
            ShowAllTips = GetShowAllTips();
            ShouldAutoDeleteProxyFiles = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.ShouldAutoDeleteProxyFiles);
            MaxProxyCacheSize = GetMaxProxyCacheSize();
            ShouldAutoProxyFiles = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.ShouldAutoProxyFiles);
            TimelineCachingEnabled = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.TimelineCachingEnabled);
            // Stays null when the configured level is not among the available levels;
            // AdvancedChoicesFromUI then falls back to the default level.
            LoggingLevelChoice = LoggingDefaults.AvailableLoggingLevels.FirstOrDefault(item => item.Level == _ManagedConfig.GeneralConfig.LoggingLevel);
        }

        /// <summary>
        /// Returns the stored cache size in gigabytes, or a tenth of the drive's total size when
        /// nothing positive is stored. For example, a 500 GiB drive gives 500 / 10 = 50, and a
        /// fractional result is truncated by the int cast.
        /// </summary>
        private int GetMaxProxyCacheSize()
        {
            int storedSize = _EditorInterop.GetNativeConfigIntValue(NativeConfigType.MaxProxyCacheSize);
            return storedSize > 0 ? storedSize : (int) (GetDriveInfo().TotalSize / _gigaBytes / 10);
        }

        /// <summary>
        /// Rebuilds the GPU list in the order GetGPUNamesSortedByScore returns it and marks the
        /// first entry recommended. With no GPUs, one option with an empty name is listed and
        /// recommended instead. The selection is the option that Matches the saved preferred GPU
        /// name, or the recommended one when none matches.
        /// </summary>
        private void RenderOptionFromModel()
        {
            // if this is not done, the SelectedOption is selected 5 times, causing the hardware acceleration label to always appear
            _RenderLibModeInitialized = false;
            RenderLibModeOptions.Clear();
            string originalGpuName = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.PreferredGPUName);
            RenderOption originalOption = new RenderOption(originalGpuName, false);
            RenderOption latestRenderOption = new RenderOption(string.Empty, false);
            var gpus = _EditorInterop.GetGPUNamesSortedByScore().Select((gpuName) => new RenderOption(gpuName, false)).ToList();
            RenderOption recommendedRenderOption = gpus.Count > 0 ? gpus[0] : latestRenderOption;
            recommendedRenderOption.IsRecommended = true;
            if (gpus.Count == 0)
            {
                RenderLibModeOptions.Add(latestRenderOption);
            }
            gpus.ForEach(mode => RenderLibModeOptions.Add(mode));

            RenderLibModeChoice = RenderLibModeOptions.FirstOrDefault(option => option.Matches(originalOption)) ?? recommendedRenderOption;
            // Both assignments happen before the flag is set, so loading never sets
            // ShowHardwareAccelerationHelpText.
            _InitialRenderLibModeChoice = RenderLibModeChoice;
            _RenderLibModeInitialized = true;
        }

        /// <summary>
        /// Reads only the in-memory properties; none of the configs are written here.
        /// </summary>
        public PreferencesAdvancedProperties AdvancedChoicesFromUI()
        {
            return new PreferencesAdvancedProperties
                       {
                           EnableAutomaticUpdateCheck = EnableAutomaticUpdateCheck,
                           TempDataStoreDirectory = TempDataStoreDirectory,
                           ShowAdvancedToolTips = ShowAdvancedToolTips,
                           ShowAllTips = ShowAllTips,
                           ShouldAutoDeleteProxyFiles = ShouldAutoDeleteProxyFiles,
                           MaxProxyCacheSize = MaxProxyCacheSize,
                           TimelineCachingEnabled = TimelineCachingEnabled,
                           ShouldAutoProxyFiles = ShouldAutoProxyFiles,
                           LoggingLevel = LoggingLevelChoice?.Level ?? LoggingDefaults.LoggingLevelDefault,
                           GPUName = RenderLibModeChoice.GpuName
                       };
        }

        /// <summary>
        /// Returns a tri-state for the all-tips checkbox. It is true only if the native value is
        /// all-enabled and the managed setting is All. It is false only if both are off. Any mix
        /// gives null. For example, a native 0 with managed All returns null.
        /// </summary>
        private bool? GetShowAllTips()
        {
            int allTipsEnabled = _EditorInterop.GetNativeConfigIntValue(NativeConfigType.TipsEnabled);
            bool? regular = allTipsEnabled == NATIVE_TIPS_ALL_ENABLED ? true : (allTipsEnabled == 0 ? false : (bool?)null);

            TipsEnabled enable = _ManagedConfig.GeneralConfig.GetTipsEnabled();
            if (!regular.HasValue || enable == TipsEnabled.Some)
            {
                return null;
            }
            if (regular.Value && enable == TipsEnabled.All)
            {
                return true;
            }
            if (!regular.Value && enable == TipsEnabled.None)
            {
                return false;
            }
            return null;
        }

        /// <summary>
        /// Loops by recursion until the user cancels or picks a path of at most 180 characters.
        /// Each rejected path shows a stop dialog and reopens the browser.
        /// </summary>
        private void BrowseForTempDataStoreFolder(Window parent)
        {
            string folder = _PreferencesDialog.OpenBrowseForFolder(parent, TempDataStoreDirectory);
            // A null or empty result counts as a cancel and leaves the current directory
            // unchanged.
            if (string.IsNullOrEmpty(folder)) { return; }

            // We cannot allow the temp folder's length to exceed 200 characters, because MSOffice does not allow this. 
            // Additionally, temp files may be made with additional path information, borrowing up to a total of 20 characters. 
            // Another 20 characters are given as a buffer to prevent an errant amount of characters being passed in. 
            // Therefore, we are limiting the temp folder path to 180 characters.
            if(folder.Length > MaxPathLengthForTempFolder)
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Preferences_Temp_Folder_Too_Long_Error, MessageBoxContentImage.Stop);
                // Reopens the browser at the current TempDataStoreDirectory, which is still the
                // old value, because the long path is never stored.
                BrowseForTempDataStoreFolder(parent);
                return;
            }
            TempDataStoreDirectory = folder;
        }

        /// <summary>
        /// This command allows the user to browse for a folder to select as their new temporary data store location
        /// It can execute whenever a parent window is given
        /// </summary>
        public ICommand BrowseForTempDataStoreFolderCommand =>
            _BrowseForTempDataStoreFolderCommand ?? (_BrowseForTempDataStoreFolderCommand = new RelayCommand<Window>(
                BrowseForTempDataStoreFolder,
                parent => (parent != null)));

        /// <summary>
        /// Lazily created backing field for the command, built on first access of the property.
        /// </summary>
        private ICommand _BrowseForTempDataStoreFolderCommand;

        public string TempDataStoreDirectory
        {
            get { return _TempDataStoreDirectory; }
            set { SetProperty(ref _TempDataStoreDirectory, value, "TempDataStoreDirectory"); }
        }
        private string _TempDataStoreDirectory;

        public bool ShowAdvancedToolTips
        {
            get { return _ShowAdvancedToolTips; }
            set { SetProperty(ref _ShowAdvancedToolTips, value, "ShowAdvancedToolTips"); }
        }
        private bool _ShowAdvancedToolTips;

        public bool? ShowAllTips
        {
            get { return _ShowAllTips; }
            set { SetProperty(ref _ShowAllTips, value, "ShowAllTips"); }
        }
        private bool? _ShowAllTips;

        public bool TimelineCachingEnabled
        {
            get => _timelineCachingEnabled;
            set => SetProperty(ref _timelineCachingEnabled, value, nameof(TimelineCachingEnabled));
        }
        private bool _timelineCachingEnabled;

        public bool ShouldAutoDeleteProxyFiles
        {
            get => _shouldAutoDeleteProxyFiles;
            set => SetProperty(ref _shouldAutoDeleteProxyFiles, value, nameof(ShouldAutoDeleteProxyFiles));
        }
        private bool _shouldAutoDeleteProxyFiles;

        public int MaxProxyCacheSize
        {
            get => _maxProxyCacheSize;
            set => SetProperty(ref _maxProxyCacheSize, value, nameof(MaxProxyCacheSize));
        }
        private int _maxProxyCacheSize;

        /// <summary>
        /// Builds the drive from the root of the proxy folder path, so size figures refer to the
        /// volume holding proxy files.
        /// </summary>
        private DriveInfo GetDriveInfo()
        {
            string proxyFolderPath = _EditorInterop.GetProgramInfoGate().GetProxyFolder();
            return new DriveInfo(_path.GetPathRoot(proxyFolderPath));
        }

        /// <summary>
        /// Recomputed on every read and never raised as changed. The result is truncated to whole
        /// gigabytes with a floor of 1, so 0.5 GB free reports 1.
        /// </summary>
        public int FreeDiskSpace
        {
            get { return Math.Max((int)(GetDriveInfo().TotalFreeSpace / _gigaBytes), 1); }
        }

        /// <summary>
        /// True only when deployment allows update checks and the edition enables the updater.
        /// </summary>
        public bool ShowCheckForUpdatesOptions => _deploymentSwitchProvider.IsCheckForUpdatesAllowed() && _editionConstantsWrapper.EnableUpdater;

        public ObservableCollection<RenderOption> RenderLibModeOptions { get; }

        /// <summary>
        /// Raises its own change notification, because it also keeps the hardware acceleration hint
        /// in step with the choice.
        /// </summary>
        public RenderOption RenderLibModeChoice
        {
            get { return _RenderLibModeChoice; }

            set
            {
                // Assigning the current value again does nothing and raises no notification.
                if (_RenderLibModeChoice == value) { return; }
                _RenderLibModeChoice = value;
                if (_RenderLibModeInitialized)
                {
                    // Shows the hint whenever the new choice differs, by the != operator, from the
                    // one loaded. Choosing the original again hides it.
                    ShowHardwareAccelerationHelpText = _RenderLibModeChoice != _InitialRenderLibModeChoice;
                }

                OnPropertyChanged("RenderLibModeChoice");
            }
        }
        private RenderOption _RenderLibModeChoice;

        public bool ShowHardwareAccelerationHelpText
        {
            get { return _ShowHardwareAccelerationHelpText; }
            set { SetProperty(ref _ShowHardwareAccelerationHelpText, value, "ShowHardwareAccelerationHelpText"); }
        }

        public bool EnableAutomaticUpdateCheck
        {
            get { return _EnableAutomaticUpdateCheck; }
            set { SetProperty(ref _EnableAutomaticUpdateCheck, value, "EnableAutomaticUpdateCheck"); }
        }

        private bool _ShowHardwareAccelerationHelpText;

        private bool _EnableAutomaticUpdateCheck;

        public bool ShouldAutoProxyFiles
        {
            get => _shouldAutoProxyFiles;
            set => SetProperty(ref _shouldAutoProxyFiles, value, nameof(ShouldAutoProxyFiles));
        }
        private bool _shouldAutoProxyFiles;

        /// <summary>
        /// Bound to an entry of LoggingDefaults.AvailableLoggingLevels; only its Level is exported.
        /// </summary>
        public LoggingLevelOption LoggingLevelChoice
        {
            get => _loggingLevelChoice;
            set => SetProperty(ref _loggingLevelChoice, value, nameof(LoggingLevelChoice));
        }
        private LoggingLevelOption _loggingLevelChoice;
    }
}
