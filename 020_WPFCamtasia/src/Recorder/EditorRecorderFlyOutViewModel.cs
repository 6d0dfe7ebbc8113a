/*
 * Backs the editor's recorder fly-out by exposing three launch commands, their tooltips and the
 * expanded state for binding. Each command first reports the action to the fly-out analytics, then
 * calls the matching launcher or integration. Tooltips are built on each read from localized
 * resource text plus the current shortcut display string. A shortcut-change event from the
 * provider makes the view read all three again. Whether Audiate is offered is read once from the
 * deployment switch provider at construction.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.Recorder;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles.Snagit;
using WPFElementsRes.Properties;
using WPFSharedFiles.DeploymentTool;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.Recorder
{
    public class EditorRecorderFlyOutViewModel : BindableBase, IEditorRecorderFlyOutViewModel
    {
        private readonly IAudiateIntegration _audiateIntegration;
        private readonly ISnagitLauncher _snagitLauncher;
        private readonly IRecorderLauncher _recorderLauncher;
        private readonly IRecorderFlyOutAnalytics _recorderFlyOutAnalytics;

        private bool _isEditorRecorderFlyoutExpanded = false;

        public IShortcutProvider ShortcutProvider { get; }

        public EditorRecorderFlyOutViewModel(IAudiateIntegration audiateIntegration, ISnagitLauncher snagitLauncher, IShortcutProvider shortcutProvider, IRecorderLauncher recorderLauncher, IRecorderFlyOutAnalytics recorderFlyOutAnalytics, IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            _audiateIntegration = audiateIntegration ?? throw new ArgumentNullException(nameof(audiateIntegration));
            _snagitLauncher = snagitLauncher ?? throw new ArgumentNullException(nameof(snagitLauncher));
            _recorderLauncher = recorderLauncher ?? throw new ArgumentNullException(nameof(recorderLauncher));
            _recorderFlyOutAnalytics = recorderFlyOutAnalytics ?? throw new ArgumentNullException(nameof(recorderFlyOutAnalytics));
            ShortcutProvider = shortcutProvider ?? throw new ArgumentNullException(nameof(shortcutProvider));

            // Read once here. Because the property has no setter, the Audiate command's
            // can-execute result stays the same for the life of this view model.
            ShowAudiate = deploymentSwitchProvider.ShowAudiate();

            // Keeps the tooltips in step with shortcut edits. The provider holds a reference to
            // this instance through the handler.
            ShortcutProvider.ShortcutsChanged += OnShortcutsChanged;
        }

        /// <summary>
        /// Raises change notifications for the three computed tooltip properties, so bindings call
        /// their getters again and pick up the new shortcut text.
        /// </summary>
        private void OnShortcutsChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(AudiateButtonToolTip));
            RaisePropertyChanged(nameof(SnagitButtonToolTip));
            RaisePropertyChanged(nameof(CamtasiaButtonToolTip));
        }

        public string AudiateButtonToolTip
        {
            get
            {
                // The wording depends on install state: an installed Audiate gets the
                // new-recording text, otherwise the install prompt is used, and each is formatted
                // with the product name.
                var baseText = _audiateIntegration.IsAudiateInstalled() ? string.Format(Resources.IDS_New_Audiate_Recording, "Audiate") :
                                                                          string.Format(Resources.IDS_Install_Audiate, "Audiate");
                var shortcutText = ShortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.RecordFromAudiateButton).DisplayString;
                // With no bound shortcut the bare text is returned; otherwise the shortcut is
                // appended in parentheses. For example, a base text of New recording and a
                // shortcut of Ctrl+Shift+A give New recording (Ctrl+Shift+A).
                if (string.IsNullOrEmpty(shortcutText))
                {
                    return NeverTranslate(baseText ?? "");
                }
                else
                {
                    return NeverTranslate(baseText + " (" + shortcutText + ")");
                }
            }
        }

        public string SnagitButtonToolTip
        {
            get
            {
                // Same pattern as the Audiate tooltip, keyed on whether Snagit is installed and
                // using the combined product name as the format argument.
                var baseText = _snagitLauncher.IsSnagitInstalled() ? string.Format(Resources.IDS_New_Snagit_Capture, $"{"Camtasia"} {"Snagit"}") : 
                                                                     string.Format(Resources.IDS_Install_Snagit, $"{"Camtasia"} {"Snagit"}");
                var shortcutText = ShortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.RecordFromSnagitButton).DisplayString;
                if (string.IsNullOrEmpty(shortcutText))
                {
                    return NeverTranslate(baseText ?? "");
                }
                else
                {
                    return NeverTranslate(baseText + " (" + shortcutText + ")");
                }
            }
        }

        public string CamtasiaButtonToolTip
        {
            get
            {
                // There is no install check here: the recording text is always used, with the same
                // shortcut suffix rule.
                var baseText = string.Format(Resources.IDS_New_Camtasia_Video_Recording, "Camtasia");
                var shortcutText = ShortcutProvider.GetShortcutViewModelByID(ShortcutCommandID.RecordFromCamtasiaButton).DisplayString;
                if (string.IsNullOrEmpty(shortcutText))
                {
                    return NeverTranslate(baseText ?? "");
                }
                else
                {
                    return NeverTranslate(baseText + " (" + shortcutText + ")");
                }
            }
        }

        public bool IsEditorRecorderFlyoutExpanded
        {
            get
            {
                return _isEditorRecorderFlyoutExpanded;
            }
            set
            {
                // SetProperty returns true only when the value actually changes. So analytics fire
                // once for each change from collapsed to expanded, and not for repeated sets of
                // true or for collapsing.
                if (SetProperty(ref _isEditorRecorderFlyoutExpanded, value))
                {
                    if (value)
                    {
                        _recorderFlyOutAnalytics.ExpanderUnfurled();
                    }
                }
            }
        }

        private ICommand _launchSnagitCommand;
        public ICommand LaunchSnagitCommand
        {
            get
            {
                // The command is created on first read and then reused, so the view always binds
                // to the same instance.
                return _launchSnagitCommand ?? (_launchSnagitCommand = new DelegateCommand(LaunchSnagit));
            }
        }

        private void LaunchSnagit()
        {
            _recorderFlyOutAnalytics.LaunchedSnagit();
            _snagitLauncher.LaunchSnagit();
        }

        private ICommand _launchAudiateCommand;
        public ICommand LaunchAudiateCommand
        {
            get
            {
                // Can-execute returns ShowAudiate, so when the deployment switch hides Audiate the
                // command stays disabled for this view model's whole life.
                return _launchAudiateCommand ?? (_launchAudiateCommand = new DelegateCommand(LaunchAudiate, () => ShowAudiate));
            }
        }

        private void LaunchAudiate()
        {
            _recorderFlyOutAnalytics.LaunchedAudiate();
            _audiateIntegration.LaunchAudiateFromRecorderFlyOut();
        }

        /// <summary>
        /// Analytics are recorded before the launch call, so the event is logged even if the launch
        /// then throws.
        /// </summary>
        private void LaunchRecorder()
        {
            _recorderFlyOutAnalytics.LaunchedRecorder();
            _recorderLauncher.LaunchRecorderFromEditor(string.Empty);
        }

        private ICommand _launchRecorderCommand;
        public ICommand LaunchRecorderCommand
        {
            get
            {
                return _launchRecorderCommand ?? (_launchRecorderCommand = new DelegateCommand(LaunchRecorder));
            }
        }

        public bool ShowAudiate { get; }
    }
}
