/*
 * Keeps track of which tool view model is active, which one was active before it, and which tool
 * fills the overflow "more" button. Every tool change goes through the private CurrentTool setter.
 * It first raises EndCurrentToolRequested, then records the outgoing tool as PreviousTool, moves a
 * tool that is hidden from the main panel into the overflow button, and finally raises
 * ActiveToolChanged. ShowToolMode only raises OnShowToolMode and never changes CurrentTool itself.
 * Project-reset and preset-added events from the event aggregator are turned into ShowToolMode
 * requests.
 */
using System;
using EditionConstantsCS;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.Registry;
using Prism.Events;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.DeploymentTool;
using WPFSharedFiles.Extensions;
using ToolModeEventArgs = WPFCommonFiles.ToolModeEventArgs;
using ToolChangeEventArgs = WPFCommonFiles.ToolChangeEventArgs;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia
{
    public class ToolSwitcher : ViewModelBase, IToolSwitcher
    {
        #region Fields

        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;
        private readonly IEditorInterop _editorInterop;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
        private IToolViewModel _currentTool;
        private IToolViewModel _currentMoreButton;

        #endregion

        #region Construction

        /// <summary>
        /// Throws ArgumentNullException for any null dependency. The event aggregator is used only
        /// for the two subscriptions and is not stored.
        /// </summary>
        public ToolSwitcher(IEventAggregator eventAggregator, ICamtasiaFeatureManager camtasiaFeatureManager,
            IEditorInterop editorInterop, IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            if (eventAggregator == null)
                throw new ArgumentNullException(nameof(eventAggregator));

            _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));

            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(OnResetToDefaultProjectStateEvent);
            eventAggregator.GetEvent<PresetAddedEvent>().Subscribe(OnPresetAddedEvent);
        }

        #endregion

        #region Events

        public event EventHandler<ToolModeEventArgs> OnShowToolMode;
        public event EventHandler<ToolChangeEventArgs> ActiveToolChanged;
        public event EventHandler EndCurrentToolRequested;
        public event EventHandler FocusSelectedCaptionRequested;

        #endregion

        #region Properties

        public IToolViewModel CurrentTool
        {
            get => _currentTool;
            private set
            {
                // Assigning the tool that is already current does nothing, so no end request and
                // no ActiveToolChanged event are raised.
                if (_currentTool == value)
                    return;

                // This is raised while _currentTool still holds the outgoing tool, so listeners
                // see the old tool as current when they end it.
                EndCurrentTool();

                PreviousTool = _currentTool;
                // The pattern fails for null, so clearing the tool leaves the overflow button
                // alone. A tool with VisibleInMainPanel false becomes the overflow button's
                // content.
                if (value is {VisibleInMainPanel: false} && CurrentMoreButton != value)
                    CurrentMoreButton = value;
                _currentTool = value;

                // When the tool is cleared, listeners receive ToolModeNone instead of a null mode.
                ActiveToolChanged?.Invoke(this, new ToolChangeEventArgs {CurrentToolMode = CurrentTool?.ToolMode ?? ToolMode.ToolModeNone});
            }
        }

        /// <summary>
        /// Written only by the CurrentTool setter, so it holds the tool that was current before the
        /// last real change, which may be null.
        /// </summary>
        public IToolViewModel PreviousTool { get; private set; }

        public IToolViewModel CurrentMoreButton
        {
            get => _currentMoreButton;
            set
            {
                if (_currentMoreButton == value)
                    return;

                // Both the new and the replaced button are notified, so the old one can drop its
                // overflow contents and the new one can show them.
                var previousButton = _currentMoreButton;
                _currentMoreButton = value;
                CurrentMoreButton?.OverflowButtonContentsChanged();
                previousButton?.OverflowButtonContentsChanged();
                OnPropertyChanged(nameof(CurrentMoreButton));
            }
        }

        #endregion

        #region Methods

        public void ShowToolMode(ToolMode toolMode, ToolModeChangeRequest toolModeChangeRequest) => OnShowToolMode?.Invoke(this,
            new ToolModeEventArgs(toolMode) {ToolModeChangeRequest = toolModeChangeRequest});

        /// <summary>
        /// With no current tool, the lifted comparison null == toolMode yields false.
        /// </summary>
        public bool IsToolActive(ToolMode toolMode) => CurrentTool?.ToolMode == toolMode;

        public void EndCurrentTool() => EndCurrentToolRequested?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// After a restore, PreviousTool becomes the tool that was just left, so repeated calls
        /// swap between the same two tools.
        /// </summary>
        public void RestorePreviousTool() => SetCurrentTool(PreviousTool);

        /// <summary>
        /// Ordinal, case-sensitive comparison. It returns false when there is no overflow button
        /// and throws if toolName is null.
        /// </summary>
        public bool IsCurrentMoreButton(string toolName) => toolName.Equals(CurrentMoreButton?.ToolName);

        public void FocusSelectedCaption()
        {
            // The annotate mode is requested before the focus event, so caption listeners act
            // after the mode request has been raised.
            ShowToolMode(ToolMode.ToolModeAnnotate, ToolModeChangeRequest.AutoMatic);
            FocusSelectedCaptionRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clicking the active tool passes null, which turns it off. Clicking any other tool
        /// selects that tool.
        /// </summary>
        public void ToolButtonClick(IToolViewModel toolVM) => SetCurrentTool(CurrentTool == toolVM ? null : toolVM);

        public void SetCurrentTool(IToolViewModel toolViewModel)
        {
            CurrentTool = toolViewModel;

            // RaiseActivated runs even when the setter returned early because the same tool was
            // passed again, and it runs after ActiveToolChanged has fired.
            toolViewModel?.RaiseActivated();
        }

        #endregion

        #region Event Handlers

        private void OnResetToDefaultProjectStateEvent(bool isNewEmptyProject)
        {
            // The default tool mode is stored in native config as an integer and is cast directly
            // to ToolMode.
            var toolMode = (ToolMode) _editorInterop.GetNativeConfigIntValue(NativeConfigType.kDefaultToolMode);
            // For example, a configured mode of Assets with the asset service hidden becomes
            // Media. A configured mode of None with the service shown becomes Assets for a new
            // empty project and Media otherwise.
            var showAssetsTab = !_deploymentSwitchProvider.ShowAssetService() && toolMode is ToolMode.ToolModeNone or ToolMode.ToolModeAssets;
            if (showAssetsTab)
                toolMode = ToolMode.ToolModeMedia;
            else if (toolMode == ToolMode.ToolModeNone)
                toolMode = isNewEmptyProject ? ToolMode.ToolModeAssets : ToolMode.ToolModeMedia;

            ShowToolMode(toolMode, ToolModeChangeRequest.DuringProjectLaunch);
        }

        private void OnPresetAddedEvent(ToolMode toolMode)
        {
            // A newly added preset opens the tool mode that the event supplies.
            ShowToolMode(toolMode, ToolModeChangeRequest.AutoMatic);
        }

        #endregion
    }
}
