using System;
using System.Windows.Controls;
using InteropDependencies;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ToolPanel
{
    public partial class ToolPanelCaptionsContextMenu
    {
        public ToolPanelCaptionsContextMenu()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// A simple view model for the dynamic captions tool panel to put up the tabs.
    /// </summary>
    public class ToolPanelCaptionsViewModel : ViewModelBase, IToolPanelCaptionsViewModel
    {
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IEditingStateSignaller _editingStateSignaller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolPanelCaptionsViewModel"/> class.
        /// </summary>
        /// <param name="toolSwitcher">Tool switcher used to determine which tool mode is active.</param>
        /// <param name="toolItemsRepository">Used for showing the captions tab when a caption preset has been created.</param>
        /// <param name="editingStateSignaller">Used to signal when the Dynamic Captions editing state has changed.</param>

        public ToolPanelCaptionsViewModel(
            IToolSwitcher toolSwitcher,
            IToolItemsRepository toolItemsRepository,
            IEditingStateSignaller editingStateSignaller)
        {
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException(nameof(toolItemsRepository));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));

            ShowTabCommand = new RelayCommand(ShowTab);
            ShowSubTabCommand = new RelayCommand<CaptionTab>(ShowSubTab);

            _toolSwitcher.ActiveToolChanged += OnActiveToolChanged;
            _toolItemsRepository.PresetCreated += OnToolItemsRepositoryPresetCreated;
        }

        private void OnActiveToolChanged(object? sender, ToolChangeEventArgs e)
        {
            UpdateIsDynamicCaptionsTabShowing();
        }


        /// <summary>
        /// Updates the value of IsDynamicCaptionsTabShowing on the EditingStateSignaller.
        /// </summary>
        private void UpdateIsDynamicCaptionsTabShowing()
        {
            // The dynamic captions tab counts as showing only while the CC tool is active and tab
            // index 1 is selected.
            _editingStateSignaller.IsDynamicCaptionsTabShowing = _toolSwitcher.IsToolActive(ToolMode.CC) &&
                                                                 CurrentTab == 1;
        }

        /// <summary>
        /// The caption tab that is currently displayed.
        /// </summary>
        public int CurrentTab
        {
            get => _currentTab;
            set
            {
                // Only raise UpdateIsDynamicCaptionsTabShowing when tab changed.
                if (SetProperty(ref _currentTab, value, nameof(CurrentTab)))
                {
                    UpdateIsDynamicCaptionsTabShowing();
                }
            }
        }
        /// <summary>
        /// Starts on tab 1, so opening the CC tool lands on the dynamic captions tab.
        /// </summary>
        private int _currentTab = 1;

        /// <summary>
        /// Sets the Caption tab to 1 when a caption is created.
        /// </summary>
        private void OnToolItemsRepositoryPresetCreated(object? sender, ToolPresetCreatedEventArgs e)
        {
            // Presets of other categories leave the current caption tab alone.
            if (e.EffectDef.Category != "caption")
                return;

            SwitchTab(1);
        }

        private void SwitchTab(int tab)
        {
            CurrentTab = tab;
        }

        public System.Windows.Input.ICommand ShowTabCommand { get; }
        public System.Windows.Input.ICommand ShowSubTabCommand { get; }

        /// <summary>
        /// When the CC tool is already active, each click cycles to the next caption tab; otherwise
        /// it only opens the CC tool and keeps the current tab.
        /// </summary>
        private void ShowTab()
        {
            if (_toolSwitcher.CurrentTool?.ToolMode == ToolMode.CC)
            {
                // go to the next tab
                var nextIndex = EnumExtensions.GetNextIndex(typeof(CaptionTab), _currentTab);
                SwitchTab(nextIndex);
            }
            else
            {
                _toolSwitcher.ShowToolMode(ToolMode.CC, ToolModeChangeRequest.UserClicks);
            }
        }

        private void ShowSubTab(CaptionTab tab)
        {
            // The CC tool is opened first so that the tab switch below is seen by
            // UpdateIsDynamicCaptionsTabShowing with the tool already active.
            _toolSwitcher.ShowToolMode(ToolMode.CC, ToolModeChangeRequest.UserClicks);

            SwitchTab((int)tab);
        }
    }

    /// <summary>
    /// Event args fired when a preset has been created.
    /// </summary>
    public class ToolPresetCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the Category is read here, to pick caption presets out from the other presets.
        /// </summary>
        public EffectDef EffectDef { get; set; }
    }
}
