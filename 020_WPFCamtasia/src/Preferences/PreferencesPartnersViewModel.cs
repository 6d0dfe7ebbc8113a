/*
 * Exposes the partner preferences (PowerPoint and mobile sharing) to a WPF view as bindable
 * properties. It reads them from the editor's native config and keeps the UI's edits until the
 * caller collects them. LoadPartnersSettings fills every property from the editor and runs once in
 * the constructor. PartnersChoicesFromUI then copies the edited values into a
 * PreferencesPartnersProperties for the caller to apply. The mobile sharing allowance is the
 * exception: changing it calls the editor immediately and re-reads the server status. The browse
 * command lets the user pick the mobile sharing temp folder through the injected directory dialog
 * wrapper.
 */
using System;
using System.Windows.Input;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Registry;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.Preferences
{
    public class PreferencesPartnersViewModel : ViewModelBase
    {
        private readonly IEditorInterop _EditorInterop;
        private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
        private bool _PowerPointPromptAfterRecording;
        private PowerPointSlideNotesImportType _PowerPointSlideNotesImportChoice;

        public PreferencesPartnersViewModel(IEditorInterop editorInterop, ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper)
        {
            _EditorInterop = editorInterop;
            // The dialog wrapper is checked here rather than when the browse command first runs.
            _selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper ?? throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));
            BrowseForMobileShareTempFolderCommand = new ActionCommand(BrowseForMobileShareTempFolder);


            // Runs last, after both dependencies and the command exist, so the view starts with
            // the editor's current values.
            LoadPartnersSettings();
        }

        /// <summary>
        /// Can be called again to overwrite any unsaved edits with the values currently held by the
        /// editor.
        /// </summary>
        public void LoadPartnersSettings()
        {
            PowerPointPromptAfterRecording = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefPowerPointPromptAfterRecording);
            // The stored integer is cast straight to the enum with no range check, so an unknown
            // number stays as an unnamed enum value.
            PowerPointSlideNotesImportChoice = (PowerPointSlideNotesImportType)_EditorInterop.GetNativeConfigIntValue(NativeConfigType.PrefPowerPointImportNotesChoice);
            MobileSharingConnectionName = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.PrefMobileSharingConnectionName);
            MobileSharingTempDirectory = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.PrefMobileSharingTempDirectory);

            MobileSharingIsEnabled = _EditorInterop.GetMobileSharingIsEnabled();
            // This goes through the custom MobileSharingIsAllowed setter. If the loaded value
            // differs from the current one (false on first load), the editor's toggle is called
            // with it. The status read after this replaces the one the toggle refreshed.
            MobileSharingIsAllowed = _EditorInterop.GetMobileSharingIsAllowed();
            MobileSharingServerStatus = _EditorInterop.GetMobileSharingServerStatus();
        }

        /// <summary>
        /// Only the four user-edited values are copied. The enabled flag, allowance and server
        /// status are left out; the allowance has already reached the editor through
        /// ToggleAllowMobileSharing.
        /// </summary>
        public PreferencesPartnersProperties PartnersChoicesFromUI()
        {
            return new PreferencesPartnersProperties
            {
                PowerPointPromptAfterRecording = PowerPointPromptAfterRecording,
                PowerPointSlideNotesImportChoice = PowerPointSlideNotesImportChoice,
                MobileSharingConnectionName = MobileSharingConnectionName,
                MobileSharingTempDirectory = MobileSharingTempDirectory,
            };
        }

        /// <summary>
        /// Pushes the new allowance to the editor first and then re-reads the server status, so the
        /// shown status follows the change just applied.
        /// </summary>
        private void ToggleAllowMobileSharing(bool allow)
        {
            _EditorInterop.ToggleAllowMobileSharing(allow);
            MobileSharingServerStatus = _EditorInterop.GetMobileSharingServerStatus();
        }
        
        private void BrowseForMobileShareTempFolder()
        {
            // The current folder is passed in as the dialog's starting point.
            string directory = _selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(MobileSharingTempDirectory);
            // A null or empty result leaves the stored folder unchanged.
            if (string.IsNullOrEmpty(directory)) { return; }

            MobileSharingTempDirectory = directory;
        }

        public ICommand BrowseForMobileShareTempFolderCommand { get; }

        public bool PowerPointPromptAfterRecording
        {
            get { return _PowerPointPromptAfterRecording; }
            set { SetProperty(ref _PowerPointPromptAfterRecording, value); }
        }

        public PowerPointSlideNotesImportType PowerPointSlideNotesImportChoice
        {
            get { return _PowerPointSlideNotesImportChoice; }
            set { SetProperty(ref _PowerPointSlideNotesImportChoice, value); }
        }


        private bool _MobileSharingIsEnabled;
        public bool MobileSharingIsEnabled
        {
            get { return _MobileSharingIsEnabled; }
            set { SetProperty(ref _MobileSharingIsEnabled, value); }
        }

        private bool _MobileSharingIsAllowed;
        public bool MobileSharingIsAllowed
        {
            get => _MobileSharingIsAllowed;
            set
            {
                // Comparing first keeps a repeated value from calling the editor a second time.
                if (_MobileSharingIsAllowed != value)
                {
                    // The editor is toggled before the field changes and before the notification
                    // is raised. Bindings reacting to MobileSharingIsAllowed therefore already see
                    // the refreshed server status.
                    ToggleAllowMobileSharing(value);
                    _MobileSharingIsAllowed = value;
                    OnPropertyChanged();
                }
            }
        }

        private string? _MobileSharingServerStatus;
        public string? MobileSharingServerStatus
        {
            get => _MobileSharingServerStatus;
            set => SetProperty(ref _MobileSharingServerStatus, value);
        }

        private string? _MobileSharingConnectionName;
        public string? MobileSharingConnectionName
        {
            get => _MobileSharingConnectionName;
            set => SetProperty(ref _MobileSharingConnectionName, value);
        }

        private string? _MobileSharingTempDirectory;
        public string? MobileSharingTempDirectory
        {
            get => _MobileSharingTempDirectory;
            set => SetProperty(ref _MobileSharingTempDirectory, value);
        }
    }
}
