/*
 * View model for one tool button: it holds the tool's mode, name, selection and visibility. Its
 * tooltip text and help topic are computed from the tool mode through ToolTipHelper on every read.
 * A separate TooltipPopupViewModel holds a copy of those values and is rebuilt whenever the
 * advanced-tooltips setting or the keyboard shortcuts change. Whether the button is left out of
 * the More popup depends on its main-panel visibility and on whether the tool switcher treats it
 * as the current More button. Outside code can raise Activated through RaiseActivated.
 */
using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using System;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Onboarding;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles.UI;
using WPFCommonViewModel.ViewModel;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
    public class ToolViewModel: ViewModelBase, IToolViewModel
    {
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IEditorConfig _editorConfig;
        private readonly IShortcutProvider _shortcutProvider;

        private ToolMode _toolMode;
        private bool _isSelected;
        private bool _toolTipHasHelpLink;
        private TooltipPopupViewModel _tooltipPopupViewModel;

        public IOnboardingToolTipProvider OnboardingToolTipProvider { get; }

        /// <summary>
        /// Starts true, so a new tool sits on the main panel and is hidden from the More popup.
        /// </summary>
        private bool _visibleInMainPanel = true;

        public ToolViewModel(ToolMode toolMode, string toolName, IEditorConfig editorConfig, bool toolTipHasHelpLink, bool hasOnboardingDot, ICommand onlineHelpCommand, IToolSwitcher toolSwitcher, IShortcutProvider shortcutProvider, IOnboardingToolTipProvider onboardingToolTipProvider)
        {
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _shortcutProvider = shortcutProvider ?? throw new ArgumentNullException(nameof(shortcutProvider));
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            OnboardingToolTipProvider = onboardingToolTipProvider ?? throw new ArgumentNullException(nameof(onboardingToolTipProvider));
            OnlineHelpCommand = onlineHelpCommand ?? throw new ArgumentNullException(nameof(onlineHelpCommand));

            // ToolMode and the help-link flag are set before RebuildTooltips, because the popup
            // copies the tooltip, help topic and command that are derived from them.
            ToolMode = toolMode;
            ToolName = toolName;
            ToolTipHasHelpLink = toolTipHasHelpLink;
            HasOnboardingDot = hasOnboardingDot;

            RebuildTooltips();

            // Both handlers rebuild the popup copy, since it does not follow later setting or
            // shortcut changes by itself.
            _editorConfig.GeneralConfig.ShowAdvancedToolTipsChanged += GeneralConfig_ShowAdvancedToolTipsChanged;
            _shortcutProvider.ShortcutsChanged += OnShortcutsChanged;
        }

        public bool VisibleInMainPanel
        {
            get { return _visibleInMainPanel; }
            set
            {
                // Notifies HideFromMoreButtonPopup only when the value actually changes, because
                // that property depends on this one.
                if (SetProperty(ref _visibleInMainPanel, value, () => VisibleInMainPanel))
                    OverflowButtonContentsChanged();
            }
        }
        public ToolMode ToolMode
        {
            get { return _toolMode; }
            set { SetProperty(ref _toolMode, value, () => ToolMode); }
        }

        public string ToolName { get; set; }

        public HelpTopics ToolHelpTopic { get { return ToolTipHelper.GetHelpTopicForToolButton(ToolMode); } }

        /// <summary>
        /// Has no backing field: it reads the current advanced-tooltips setting and shortcuts each
        /// time, so bindings refresh only when a change is raised for it.
        /// </summary>
        public string ToolTip {get{ return ToolTipHelper.GetToolTipForToolButton(ToolMode, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider);}}

        public bool HasOnboardingDot { get; }

        public bool HideFromMoreButtonPopup
        {
            // For example, when the tool is not on the main panel and is not the current More
            // button, this is false and the tool appears in the popup.
            get { return VisibleInMainPanel || _toolSwitcher.IsCurrentMoreButton(ToolName); }
        }

        /// <summary>
        /// The tool switcher's More-button state is not observed here, so a change there reaches
        /// bindings only through this call.
        /// </summary>
        public void OverflowButtonContentsChanged()
        {
            OnPropertyChanged(nameof(HideFromMoreButtonPopup));
        }

        private void OnShortcutsChanged(object sender, EventArgs e)
        {
            // Raises the change for the computed text, then replaces the popup, which still holds
            // the old text.
            OnPropertyChanged(nameof(ToolTip));
            RebuildTooltips();
        }

        private void RebuildTooltips()
        {
            // A new object is created each time, and it holds the values as they stand at this
            // moment.
            TooltipPopupViewModel = new TooltipPopupViewModel()
            {
                ToolTip = ToolTip,
                ShowHelpLink = ToolTipHasHelpLink,
                HelpTopic = ToolHelpTopic,
                OpenHelpCommand = OnlineHelpCommand
            };
        }

        private void GeneralConfig_ShowAdvancedToolTipsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(ToolTip));
            RebuildTooltips();
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, () => IsSelected); }
        }

        public bool ToolTipHasHelpLink
        {
            get { return _toolTipHasHelpLink; }
            // A later change here reaches the popup only at its next rebuild.
            set { SetProperty(ref _toolTipHasHelpLink, value, () => ToolTipHasHelpLink); }
        }

        public TooltipPopupViewModel TooltipPopupViewModel
        {
            get { return _tooltipPopupViewModel; }
            private set { SetProperty(ref _tooltipPopupViewModel, value, () => TooltipPopupViewModel); }
        }

        public OnboardingToolTipViewModel OnboardingToolTipVM
        {
            // Asks the provider again on each read, with no caching.
            get { return OnboardingToolTipProvider.GetOnboardingToolTipForTool(ToolMode); }
        }

        public ICommand OnlineHelpCommand { get; }

        public event EventHandler Activated;

        /// <summary>
        /// This is the only place Activated is raised.
        /// </summary>
        public void RaiseActivated()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }
}
