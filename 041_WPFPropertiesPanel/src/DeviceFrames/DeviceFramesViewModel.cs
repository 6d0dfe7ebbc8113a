/*
 * Keeps the list of available device frames and tracks which one the current selection uses. The
 * list is refilled from IDeviceFramePopulator at Initialize, after a successful import and after a
 * confirmed removal, and each entry then gets the shared select command. Selecting a frame sends
 * its source file name and name to the panel. Panel state comes in through SetDeviceFrame,
 * IsDeviceFrameTypeIndeterminate, SetLastDeviceFrameName and
 * UpdateDeviceFrameRevertableProperties. A null selection that is not indeterminate counts as a
 * missing frame, which a later successful import tries to restore by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Extensions;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramesViewModel : ViewModelBase, IDeviceFramesViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IDeviceFramePopulator _deviceFramePopulator;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IDeviceFrameDialogDisplayer _deviceFrameDialogDisplayer;
        private readonly IDeviceFrameImporter _deviceFrameImporter;
        private readonly IDialogDisplayer _dialogDisplayer;
        /// <summary>
        /// Set by SetLastDeviceFrameName and compared with entry Name, not Source, when recovering
        /// a missing frame.
        /// </summary>
        private string _lastKnownSource;
        private DeviceFrameViewModel _selectedDeviceFrame;
        private bool _shouldShowRevertDeviceFrameType;
        private bool _isDeviceFrameTypeIndeterminate;
        private ICommand _setSelectedDeviceFrameCommand;
        private ICommand _revertDeviceFrameCommand;
        private ICommand _downloadMoreDeviceFramesCommand;
        private ICommand _LaunchLearnMoreUrlCommand;

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IEffectModifier EffectModifier { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; private set; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Created once and refilled in place, so bindings keep working with the same collection
        /// object.
        /// </summary>
        public ObservableCollection<DeviceFrameViewModel> DeviceFrameCollection { get; } = new ();

        public DeviceFramesViewModel(IPropertiesPanel propertiesPanel, IDeviceFramePopulator deviceFramePopulator, IGetPropertySetterProvider getPropertySetter,
            ITimelineSelectionState timelineSelectionState, IEffectModifier effectModifier, IUrlLauncherGate urlLauncherGate,
            IDeviceFrameDialogDisplayer deviceFrameDialogDisplayer, IDeviceFrameImporter deviceFrameImporter, IDialogDisplayer dialogDisplayer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _deviceFramePopulator = deviceFramePopulator ?? throw new ArgumentNullException(nameof(deviceFramePopulator));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _deviceFrameDialogDisplayer = deviceFrameDialogDisplayer ?? throw new ArgumentNullException(nameof(deviceFrameDialogDisplayer));
            _deviceFrameImporter = deviceFrameImporter ?? throw new ArgumentNullException(nameof(deviceFrameImporter));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            // Every finished import, from the asset store or not, is routed through the handler
            // below.
            _deviceFrameImporter.ImportFinished += _deviceFrameImporter_ImportFinished;

            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built eagerly, unlike the lazily cached commands, with CanRemoveDeviceFrames
            // deciding whether it can run.
            RemoveDeviceFramesCommand = new RelayCommand(RemoveDeviceFrames, CanRemoveDeviceFrames);
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }
        public InteropDependencies.Effects.EffectDef EffectDef
        {
            get
            {
                return EffectCollections.DeviceFrameDef;
            }
        }

        /// <summary>
        /// A message is handled first, even when the import failed, and a failed import stops
        /// there. On success the list is repopulated before recovery is tried, because the imported
        /// frame must already be in the collection. For example, if the frame named in
        /// LastKnownSource was missing and the import adds it, it becomes selected.
        /// </summary>
        private void _deviceFrameImporter_ImportFinished(object sender, ImportFinishedEventArgs importFinishedArgs)
        {
            if (importFinishedArgs.ShowImportResultMessage)
                ShowImportResultMessage(importFinishedArgs.FromAssetStore, importFinishedArgs.Success, importFinishedArgs.Error, importFinishedArgs.Message);

            if (!importFinishedArgs.Success)
                return;

            PopulateDeviceFrames();
            if (ContainsMissingSource)
                TryToRecoverMissingDeviceFrame();
        }

        /// <summary>
        /// A successful asset-store import shows nothing, any other success shows an information
        /// box, and a failure shows an error box when the error flag is set and a warning
        /// otherwise.
        /// </summary>
        private void ShowImportResultMessage(bool fromAssetStore, bool success, bool error, string message)
        {
            if (fromAssetStore && success)
                return;

            if (success)
            {
                _dialogDisplayer.DisplayMessageBox("Camtasia Editor", message, MessageBoxContentImage.Information);
                return;
            }

            MessageBoxContentImage imageType = error ? MessageBoxContentImage.Error : MessageBoxContentImage.Warning;
            _dialogDisplayer.DisplayMessageBox("Camtasia Editor", message, imageType);
        }

        /// <summary>
        /// True when nothing is selected and the selection is not mixed, for example after
        /// SetDeviceFrame finds no entry for the model's file name.
        /// </summary>
        public bool ContainsMissingSource => (SelectedDeviceFrame == null && !IsDeviceFrameTypeIndeterminate);

        public string LastKnownSource
        {
            get { return _lastKnownSource; }
            set { SetProperty(ref _lastKnownSource, value); }
        }

        public DeviceFrameViewModel SelectedDeviceFrame
        {
            get { return _selectedDeviceFrame; }
            set
            {
                // Only a non-null frame is sent to the panel, as the file-name part of Source plus
                // Name; for instance, a Source of dir\phone.ext sends phone.ext.
                // ContainsMissingSource is re-raised on every change because it depends on this
                // value.
                if (SetProperty(ref _selectedDeviceFrame, value))
                {
                    if (SelectedDeviceFrame != null)
                    {
                        _propertiesPanel.ChangeDeviceFrame(Path.GetFileName(SelectedDeviceFrame.Source), SelectedDeviceFrame.Name);
                    }

                    OnPropertyChanged(nameof(ContainsMissingSource));
                }
            }
        }

        public bool ShouldShowRevertDeviceFrameType
        {
            get
            {
                return _shouldShowRevertDeviceFrameType;
            }
            set
            {
                SetProperty(ref _shouldShowRevertDeviceFrameType, value);
            }
        }

        public bool IsDeviceFrameTypeIndeterminate
        {
            get
            {
                return _isDeviceFrameTypeIndeterminate;
            }
            set
            {
                // When true, the selection is cleared; that null is not sent to the panel.
                // ContainsMissingSource is raised afterwards in every case, even if the value did
                // not change.
                SetProperty(ref _isDeviceFrameTypeIndeterminate, value);

                if (value)
                    SelectedDeviceFrame = null;

                OnPropertyChanged(nameof(ContainsMissingSource));
            }
        }

        public ICommand SetSelectedDeviceFrameCommand
        {
            get
            {
                return _setSelectedDeviceFrameCommand ?? (_setSelectedDeviceFrameCommand = new RelayCommand<string>(SetSelectedDeviceFrame, x => true));
            }
        }

        public ICommand RevertDeviceFrameCommand
        {
            get
            {
                return _revertDeviceFrameCommand ?? (_revertDeviceFrameCommand = new RelayCommand(RevertDeviceFrame, () => true));
            }
        }

        public ICommand DownloadMoreDeviceFramesCommand
        {
            get
            {
                return _downloadMoreDeviceFramesCommand ?? (_downloadMoreDeviceFramesCommand = new RelayCommand(DownloadMoreDeviceFrames, () => true));
            }
        }

        public ICommand RemoveDeviceFramesCommand { get; }

        public void SetSelectedDeviceFrame(string deviceFrameName)
        {
            // An unknown name is ignored and the current selection is kept.
            var deviceFrame = GetDeviceFrameFromName(deviceFrameName);
            if (deviceFrame != null)
            {
                SelectedDeviceFrame = deviceFrame;
            }
        }

        public DeviceFrameViewModel GetDeviceFrameFromName(string deviceFrameName)
        {
            // Matches Name exactly; with duplicate names the first entry wins.
            return DeviceFrameCollection?.FirstOrDefault(item => (item.Name == deviceFrameName));
        }

        public DeviceFrameViewModel GetDeviceFrameFromSourceFileName(string deviceFrameVideoPath)
        {
            // Compares the file-name part of each Source with the argument, so the argument must
            // be a bare file name; a full path would match nothing.
            return DeviceFrameCollection?.FirstOrDefault(item =>
                Path.GetFileName(item.Source) == deviceFrameVideoPath);
        }

        public void SetDeviceFrame(string deviceFrameNameInModel)
        {
            // Unlike SetSelectedDeviceFrame, a miss here sets the selection to null, which makes
            // ContainsMissingSource true unless the selection is indeterminate.
            SelectedDeviceFrame = GetDeviceFrameFromSourceFileName(deviceFrameNameInModel);
        }

        public void PopulateDeviceFrames()
        {
            try
            {
                // The collection is cleared before filling. If the populator throws
                // ArgumentException, that exception is swallowed, the list stays empty or partly
                // filled, and the commands are not assigned.
                DeviceFrameCollection.Clear();
                DeviceFrameCollection.AddRange(_deviceFramePopulator.PopulateDeviceFrames());
                SetDeviceFrameCommand();
            }
            catch (ArgumentException)
            {
                //ignore
            }
        }

        public void Initialize()
        {
            PopulateDeviceFrames();
        }

        private void TryToRecoverMissingDeviceFrame()
        {
            // Looks the last known name up among entry names; no match leaves the selection
            // unchanged.
            var deviceFrame = DeviceFrameCollection.FirstOrDefault(dfc => dfc.Name == LastKnownSource);
            if (deviceFrame != null)
                SelectedDeviceFrame = deviceFrame;
        }

        /// <summary>
        /// Gives every entry the one shared select command; it has to run after each refill because
        /// the entries are new objects.
        /// </summary>
        private void SetDeviceFrameCommand()
        {
            if (DeviceFrameCollection == null)
                return;

            foreach (var deviceFrame in DeviceFrameCollection)
            {
                deviceFrame.SetDeviceFrameCommand = SetSelectedDeviceFrameCommand;
            }
        }

        public void RevertDeviceFrame()
        {
            // Reverts only DeviceFrameType, under the "DeviceFrameEffect" key.
            var revertablePropertyTypes = new List<PropertyType> { PropertyType.DeviceFrameType };
            _propertiesPanel.RevertEffect("DeviceFrameEffect", revertablePropertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            ShouldShowRevertDeviceFrameType = revertableProperties.Contains(PropertyType.DeviceFrameType);
        }

        private void DownloadMoreDeviceFrames()
        {
            _urlLauncherGate.LaunchDownloadMoreDeviceFrames();
        }

        public bool CanRemoveDeviceFrames()
        {
            // Enabled only when at least one entry is not a default frame; an empty list gives
            // false.
            return DeviceFrameCollection.Any(df => !df.IsDefaultDeviceFrame);
        }

        public void RemoveDeviceFrames()
        {
            // Each entry is first marked removable only if its file name is not in use on the
            // timeline, and then only non-default entries are offered in the dialog. For example,
            // if the timeline uses a.ext, an entry whose Source ends in a.ext gets IsRemovable
            // false. The list is reloaded only when the dialog returns true.
            var deviceFramesOnTimeline = _propertiesPanel.GetDeviceFramesOnTimeline();
            foreach (var item in DeviceFrameCollection)
            {
                item.IsRemovable = !deviceFramesOnTimeline.Contains(Path.GetFileName(item.Source));
            }

            var result = _deviceFrameDialogDisplayer.ShowRemoveDeviceFramesDialog(DeviceFrameCollection.Where(dfc => !dfc.IsDefaultDeviceFrame));
            if (result)
                PopulateDeviceFrames();
        }

        private void LaunchLearnMoreUrl()
        {
            _urlLauncherGate.LaunchMissingDeviceFrameLearnMore();
        }

        public void SetLastDeviceFrameName(string lastDeviceFrameName)
        {
            // The stored name is what a later successful import uses to restore a missing frame.
            LastKnownSource = lastDeviceFrameName;
        }

        public ICommand LaunchLearnMoreUrlCommand
        {
            get
            {
                return _LaunchLearnMoreUrlCommand ?? (_LaunchLearnMoreUrlCommand = new RelayCommand(LaunchLearnMoreUrl, () => { return true; }));
            }
        }
    }
}
