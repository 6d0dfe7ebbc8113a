/*
 * View model for the partner preferences page. On construction it reads the PowerPoint and mobile
 * sharing settings through the editor interop and exposes them as change-notifying properties for
 * binding. PartnersChoicesFromUI packs the user-editable values into a
 * PreferencesPartnersProperties snapshot. Setting MobileSharingIsAllowed to a new value calls the
 * interop at once and refreshes the server status. The other setters only change local state. The
 * browse command asks the preferences dialog for a folder and keeps the old path if none is
 * chosen.
 */
using System.Windows;
using System.Windows.Input;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using WPFCamtasia.ViewModel.Properties;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Registry;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesPartnersViewModel : ViewModelBase
    {
        private readonly IEditorInterop _EditorInterop;
        private readonly IPreferencesDialog _PreferencesDialog;
        private ICommand _BrowseForMobileShareTempFolderCommand;

        public PreferencesPartnersViewModel(IPreferencesDialog preferencesDialog, IEditorInterop editorInterop)
        {
            _EditorInterop = editorInterop;
            _PreferencesDialog = preferencesDialog;

            // Both fields must be assigned before this call because loading goes through
            // _EditorInterop, and bound properties then hold stored values before the view reads
            // them.
            LoadPartnersSettings();
        }

        /// <summary>
        /// Public, so it can be called again to reload every value from the interop and raise
        /// change notifications for any that differ.
        /// </summary>
        public void LoadPartnersSettings()
        {
            PowerPointPromptAfterRecording = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrompForPowerPointImport);
            // The stored int is cast straight to the enum with no check, so a number with no named
            // member is kept as is.
            PowerPointSlideNotesImportChoice = (PowerPointSlideNotesImportType)_EditorInterop.GetNativeConfigIntValue(NativeConfigType.PowerPointImportSlideNotesChoice);
            MobileSharingConnectionName = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.MobileSharing_ConnectionName);
            MobileSharingTempDirectory = _EditorInterop.GetNativeConfigStringValue(NativeConfigType.MobileSharing_TempDir);

            MobileSharingIsEnabled = _EditorInterop.GetMobileSharingIsEnabled();
            // This goes through the setter, and the backing field starts false. A stored true
            // therefore differs and runs ToggleAllowMobileSharing(true) during loading; the status
            // is then read again on the next line.
            MobileSharingIsAllowed = _EditorInterop.GetMobileSharingIsAllowed();
            MobileSharingServerStatus = _EditorInterop.GetMobileSharingServerStatus();
        }

        /// <summary>
        /// Only four values are copied. The enabled, allowed and status values are left out because
        /// allowed is applied immediately through its setter.
        /// </summary>
        public PreferencesPartnersProperties PartnersChoicesFromUI()
        {
            return new PreferencesPartnersProperties
            {
                PowerPointPromptAfterRecording = PowerPointPromptAfterRecording,
                PowerPointSlideNotesImportChoice = PowerPointSlideNotesImportChoice,
                MobileSharingConnectionName = MobileSharingConnectionName,
                MobileSharingTempDirectory = MobileSharingTempDirectory
            };
        }

        private bool _PowerPointPromptAfterRecording;

        public bool PowerPointPromptAfterRecording
        {
            get { return _PowerPointPromptAfterRecording; }
            set { SetProperty(ref _PowerPointPromptAfterRecording, value, nameof(PowerPointPromptAfterRecording)); }
        }

        private PowerPointSlideNotesImportType _PowerPointSlideNotesImportChoice;

        public PowerPointSlideNotesImportType PowerPointSlideNotesImportChoice
        {
            get { return _PowerPointSlideNotesImportChoice; }
            set { SetProperty(ref _PowerPointSlideNotesImportChoice, value, nameof(PowerPointSlideNotesImportChoice)); }
        }

        private bool _MobileSharingIsEnabled;
        public bool MobileSharingIsEnabled
        {
            get { return _MobileSharingIsEnabled; }
            set { SetProperty(ref _MobileSharingIsEnabled, value, nameof(MobileSharingIsEnabled)); }
        }

        private bool _MobileSharingIsAllowed;
        public bool MobileSharingIsAllowed
        {
            get { return _MobileSharingIsAllowed; }
            set
            {
                // The early return skips a repeat interop toggle and notification when the value
                // is unchanged.
                if (_MobileSharingIsAllowed == value)
                {
                    return;
                }

                // The toggle runs before the field is stored and the change is announced. If the
                // interop call throws, the field keeps its old value and no notification is
                // raised.
                ToggleAllowMobileSharing(value);
                _MobileSharingIsAllowed = value;
                OnPropertyChanged(nameof(MobileSharingIsAllowed));
            }
        }

        private string _MobileSharingServerStatus;
        public string MobileSharingServerStatus
        {
            get { return _MobileSharingServerStatus; }
            set { SetProperty(ref _MobileSharingServerStatus, value, nameof(MobileSharingServerStatus)); }
        }

        private string _MobileSharingConnectionName;
        public string MobileSharingConnectionName
        {
            get { return _MobileSharingConnectionName; }
            set { SetProperty(ref _MobileSharingConnectionName, value, nameof(MobileSharingConnectionName)); }
        }

        private string _MobileSharingTempDirectory;

        public string MobileSharingTempDirectory
        {
            get { return _MobileSharingTempDirectory; }
            set { SetProperty(ref _MobileSharingTempDirectory, value, nameof(MobileSharingTempDirectory)); }
        }

        private void ToggleAllowMobileSharing(bool allow)
        {
            _EditorInterop.ToggleAllowMobileSharing(allow);
            // The status is re-read after toggling so the bound status text reflects the new
            // allowed state.
            MobileSharingServerStatus = _EditorInterop.GetMobileSharingServerStatus();
        }

        private void BrowseForMobileShareTempFolder(Window parent)
        {
            string selectedFolder = _PreferencesDialog.OpenBrowseForFolder(parent, MobileSharingTempDirectory);
            // A null or empty result leaves the existing folder unchanged.
            if (string.IsNullOrEmpty(selectedFolder))
            {
                return;
            }

            MobileSharingTempDirectory = selectedFolder;
        }

        public ICommand BrowseForMobileShareTempFolderCommand
        {
            get
            {
                // The command is created on first access and cached. Its predicate returns false
                // for a null parent, so a command with no Window parameter cannot execute.
                return _BrowseForMobileShareTempFolderCommand ?? (_BrowseForMobileShareTempFolderCommand = new RelayCommand<Window>(BrowseForMobileShareTempFolder, (parent) => parent != null));
            }
        }
    }
}
