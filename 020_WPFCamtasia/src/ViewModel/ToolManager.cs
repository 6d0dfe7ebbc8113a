using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.ExternalWebAccess;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using WPFCamtasia.DynamicCaption;
using WPFCamtasia.Presets;
using WPFCamtasia.ToolPanel;
using WPFCamtasia.ToolPanel.Annotations;
using WPFCamtasia.ToolPanel.Effects;
using WPFCamtasia.Transitions;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Onboarding;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using ToolMode = InteropDependencies.ToolMode;
using Resources = WPFElementsRes.Properties.Resources;
using ToolModeEventArgs = WPFCommonFiles.ToolModeEventArgs;
using ToolChangeEventArgs = WPFCommonFiles.ToolChangeEventArgs;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The editor's tool manager, the tool panel's data context (MainWindow sets it). It holds one
    /// tool (<see cref="ToolViewModel"/>) per tool panel, and hands each panel its view model. The
    /// active tool is the tool switcher's current tool: a tool button's click and a request to show
    /// a tool mode go through the switcher; while the editor is locked, IsEditorLocked tells the
    /// tools to ignore editing input. At the start each tool's default presets are written where any is
    /// missing and the effect tools' items loaded, before the tools list them.
    /// </summary>
    public class ToolManager : ViewModelBase, IToolManager
    {
        private readonly IToolSwitcher _toolSwitcher;
        private readonly Favorites.IFavoritesRepository _favoritesRepository;
        private readonly IPresetableToolDefaultGeneratorsFactory _defaultGeneratorsFactory;
        private readonly IToolItemsRepository _toolItemsRepository;
        private bool _isEditorLocked;

        public ToolManager(IToolSwitcher toolSwitcher, VoiceNarration.INarrationViewModel narrationVM, IEditorConfig editorConfig, IShortcutProvider shortcutProvider,
            IOnboardingToolTipProvider onboardingToolTipProvider, IUrlLauncherGate urlLauncherGate, ICaptionsViewModel captionsVM, IAnnotationManager annotationsVM,
            ITransitionsToolViewModel transitionsVM, Library.LibraryViewModel libraryVM, ZoomPanTabViewModel zoomPanVM, IToolPanelBehaviorsViewModel behaviorsVM,
            IFavoritesViewModel favoritesVM, Favorites.IFavoritesRepository favoritesRepository,
            IToolPanelVisualEffectsViewModel visualEffectsVM, IToolPanelAudioEffectsViewModel audioEffectsVM, IToolPanelCursorEffectsViewModel cursorEffectsVM,
            IToolPanelAnimationsManager animationsVM, IDynamicCaptionToolPanelViewModel dynamicCaptionVM, IPresetableToolDefaultGeneratorsFactory defaultGeneratorsFactory, IToolItemsRepository toolItemsRepository)
        {
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            NarrationVM = narrationVM ?? throw new ArgumentNullException(nameof(narrationVM));
            CaptionsVM = captionsVM;
            AnnotationsVM = annotationsVM;
            TransitionsVM = transitionsVM;
            LibraryVM = libraryVM;
            ZoomPanVM = zoomPanVM;
            BehaviorsVM = behaviorsVM;
            FavoritesVM = favoritesVM;
            VisualEffectsVM = visualEffectsVM;
            AudioEffectsVM = audioEffectsVM;
            CursorEffectsVM = cursorEffectsVM;
            _favoritesRepository = favoritesRepository;
            AnimationsVM = animationsVM;
            DynamicCaptionVM = dynamicCaptionVM;
            _defaultGeneratorsFactory = defaultGeneratorsFactory;
            _toolItemsRepository = toolItemsRepository;

            // The tools whose panels the editor holds, each named by its short tool tip.
            var onlineHelpCommand = new RelayCommand<HelpTopics>(urlLauncherGate.LaunchOnlineHelp);
            ToolViewModel Tool(ToolMode toolMode, string toolName) =>
                new ToolViewModel(toolMode, toolName, editorConfig, false, false, onlineHelpCommand, toolSwitcher, shortcutProvider, onboardingToolTipProvider);
            Tools = new List<ToolViewModel>
            {
                Tool(ToolMode.MediaBin, Resources.IDS_Short_Tooltip_Tools_Media),
                Tool(ToolMode.Library, Resources.IDS_Tooltip_Simple_Tools_Library),
                Tool(ToolMode.Annotations, Resources.IDS_Tooltip_Simple_Tools_Annotations),
                Tool(ToolMode.Transitions, Resources.IDS_Tooltip_Simple_Tools_Transitions),
                Tool(ToolMode.Animations, Resources.IDS_Tooltip_Simple_Tools_Animations),
                Tool(ToolMode.Behaviors, Resources.IDS_Tooltip_Simple_Tools_Behaviors),
                Tool(ToolMode.VisualEffects, Resources.IDS_Tooltip_Simple_Tools_VisualEffects),
                Tool(ToolMode.AudioEffects, Resources.IDS_Tooltip_Simple_Tools_AudioEffects),
                Tool(ToolMode.CursorEffects, Resources.IDS_Tooltip_Simple_Tools_CursorEffects),
                Tool(ToolMode.VoiceNarration, Resources.IDS_Tooltip_Simple_Tools_Narration),
                Tool(ToolMode.Captions, Resources.IDS_Tooltip_Simple_Tools_Captions),
                Tool(ToolMode.Favorites, Resources.IDS_Tooltip_Simple_Tools_Favorites),
            };
        }

        public VoiceNarration.INarrationViewModel NarrationVM { get; }
        public ICaptionsViewModel CaptionsVM { get; }
        public IAnnotationManager AnnotationsVM { get; }
        public ITransitionsToolViewModel TransitionsVM { get; }
        public Library.LibraryViewModel LibraryVM { get; }
        public ZoomPanTabViewModel ZoomPanVM { get; }
        public IToolPanelBehaviorsViewModel BehaviorsVM { get; }
        public IFavoritesViewModel FavoritesVM { get; }
        public IToolPanelVisualEffectsViewModel VisualEffectsVM { get; }
        public IToolPanelAudioEffectsViewModel AudioEffectsVM { get; }
        public IToolPanelCursorEffectsViewModel CursorEffectsVM { get; }
        public IToolPanelAnimationsManager AnimationsVM { get; }
        public IDynamicCaptionToolPanelViewModel DynamicCaptionVM { get; }

        /// <summary>
        /// The tool bar's tools, in the order they are shown.
        /// </summary>
        public IReadOnlyList<ToolViewModel> Tools { get; }

        /// <summary>
        /// The tool whose panel the panel host shows; none until a tool is chosen.
        /// </summary>
        public IToolViewModel CurrentTool => _toolSwitcher.CurrentTool;

        public bool IsAnyToolActive => _toolSwitcher.CurrentTool != null;

        public bool IsEditorLocked
        {
            get => _isEditorLocked;
            private set => SetProperty(ref _isEditorLocked, value);
        }

        /// <summary>
        /// A tool button's click: the switcher opens the tool, or closes it when it is open.
        /// </summary>
        public void ToolButtonClick(IToolViewModel tool) => _toolSwitcher.ToolButtonClick(tool);

        public void Initialize()
        {
            _toolSwitcher.ActiveToolChanged += OnActiveToolChanged;
            _toolSwitcher.OnShowToolMode += OnShowToolMode;
            _toolSwitcher.EndCurrentToolRequested += OnEndCurrentToolRequested;
            foreach (var generator in _defaultGeneratorsFactory.CreateAll().Where(g => g.ShouldRestoreAll()))
                generator.GenerateDefault();
            foreach (var category in Enum.GetValues<ToolPanelCategory>().Where(c => c != ToolPanelCategory.None))
                _toolItemsRepository.LoadToolPanelItems(category);
            AnnotationsVM.Initialize();
            TransitionsVM.Initialize();
            BehaviorsVM.Initialize();
            VisualEffectsVM.Initialize();
            AudioEffectsVM.Initialize();
            CursorEffectsVM.Initialize();
            AnimationsVM.Initialize();
            DynamicCaptionVM.Initialize();
            // The favorites list the items of the tools whose finders it is given, once the
            // favorites file is read.
            FavoritesVM.AttachFinder((WPFCommonFiles.Favorites.IFavoriteItemsFinder)AnnotationsVM);
            FavoritesVM.AttachFinder(TransitionsVM);
            FavoritesVM.AttachFinder(BehaviorsVM);
            FavoritesVM.AttachFinder(VisualEffectsVM);
            FavoritesVM.AttachFinder(AudioEffectsVM);
            FavoritesVM.AttachFinder(CursorEffectsVM);
            FavoritesVM.AttachFinder(AnimationsVM);
            FavoritesVM.AttachFinder(DynamicCaptionVM);
            _favoritesRepository.Load();
        }

        public void CleanUp()
        {
            _toolSwitcher.ActiveToolChanged -= OnActiveToolChanged;
            _toolSwitcher.OnShowToolMode -= OnShowToolMode;
            _toolSwitcher.EndCurrentToolRequested -= OnEndCurrentToolRequested;
            TransitionsVM.CleanUp();
        }

        public void SetEditorLocked(bool isLocked)
        {
            IsEditorLocked = isLocked;
        }

        /// <summary>
        /// A tool mode asked for (the bin's new items, the captions, the library ...) opens the tool
        /// of that mode; a mode no tool has leaves the current tool.
        /// </summary>
        private void OnShowToolMode(object sender, ToolModeEventArgs e)
        {
            var tool = Tools.FirstOrDefault(t => t.ToolMode == e.ToolModeToShow);
            if (tool != null)
                _toolSwitcher.SetCurrentTool(tool);
        }

        /// <summary>
        /// Ending the current tool (before a tool switch, an import, a project load, the recorder's
        /// launch or an export) stops the voice narration's recording when voice narration is that tool.
        /// </summary>
        private void OnEndCurrentToolRequested(object sender, EventArgs e)
        {
            if (_toolSwitcher.IsToolActive(ToolMode.VoiceNarration) && NarrationVM.IsRecording)
                NarrationVM.StopRecording();
        }

        private void OnActiveToolChanged(object sender, ToolChangeEventArgs e)
        {
            foreach (var tool in Tools)
                tool.IsSelected = tool == _toolSwitcher.CurrentTool;
            OnPropertyChanged(nameof(IsAnyToolActive));
            OnPropertyChanged(nameof(CurrentTool));
        }
    }
}
