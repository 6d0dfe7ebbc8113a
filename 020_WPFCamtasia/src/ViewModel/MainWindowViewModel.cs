using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Analytics;
using Prism.Events;
using WPFCamtasia.Canvas;
using WPFCamtasia.DragState;
using WPFCamtasia.MediaBin;
using WPFCamtasia.Project;
using WPFCamtasia.Recorder;
using WPFCommonFiles.CamtasiaHome;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.Drags;
using WPFCommonFiles.MediaBin;
using WPFCommonFiles.Production;
using WPFCommonFiles.Project;
using WPFCommonFiles.UserContent;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.WindowPlacement;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Dialogs;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.VUMeter;
using WPFTimeline.Waveform;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The main window's view model: hands out the editor panes' view models and passes the
    /// window's own events (handle, deactivation, closing, drops from Explorer, the preview
    /// context menus) on to the editor. It also hands the window's menu and buttons the classes
    /// whose commands do each editor job.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel, IFileDropTarget
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IDroppedContentHandler _droppedContentHandler;
        private readonly IDetachableContainersProvider _detachableContainersProvider;
        private readonly ICamtasiaHomeWindowFactory _homeWindowFactory;

        public MainWindowViewModel(IEditorInterop editorInterop, IDroppedContentHandler droppedContentHandler, IDetachableContainersProvider detachableContainersProvider,
            IToolManager toolManager, IWindowPlacementRestorer windowPlacementRestorer, ITimelineCommandProvider timelineCommandProvider, IMediaProvider mediaProvider,
            CanvasViewModel canvasVM, ICanvasModeViewModel canvasModeViewModel, IMediaBinViewModel mediaBinVM, IDelayedWaveformTracker delayedWaveformTracker, ITimelineViewModel timelineVM,
            IProjectLoader projectLoader, ISaveTemplateViewModel saveTemplate, IProjectExporter projectExporter, IMainWindowCommandProvider mainWindowCommands,
            ZoomMediaImporter zoomMediaImporter, Library.LibraryViewModel library, ShareManager shareManager, Theming.IThemeManagerDisplayer themeManagerDisplayer,
            Func<Type, object> resolve, WPFCommonFiles.Interfaces.IReusableDialogWrapper reusableDialogWrapper,
            IEditorRecorderFlyOutViewModel recorderFlyOut, ICamtasiaHomeWindowFactory homeWindowFactory, IMediaImporter mediaImporter,
            IDragState dragState, WPFSharedFiles.Paths.IPathHelper pathHelper, IMasterGainSliderViewModel masterGainSlider, IProjectLoadService projectLoadService, IEventAggregator eventAggregator,
            WPFCommonFiles.Onboarding.IOnboardingToolTips onboardingToolTips,
            ITimelineTabContainerViewModel timelineTabContainer, WPFCommonFiles.Analytics.IEditingAnalyticsEventTracker editingAnalyticsEventTracker)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _droppedContentHandler = droppedContentHandler ?? throw new ArgumentNullException(nameof(droppedContentHandler));
            _detachableContainersProvider = detachableContainersProvider ?? throw new ArgumentNullException(nameof(detachableContainersProvider));
            ToolManager = toolManager;
            WindowPlacementRestorer = windowPlacementRestorer;
            TimelineCommandProvider = timelineCommandProvider;
            MediaProvider = mediaProvider;
            CanvasVM = canvasVM;
            CanvasModeViewModel = canvasModeViewModel;
            MediaBinVM = mediaBinVM;
            DelayedWaveformTracker = delayedWaveformTracker;
            TimelineVM = timelineVM;

            PreviewContextMenuCommand = new RelayCommand<PreviewContextMenuItemID>(_editorInterop.PreviewContextMenuItemSelected);
            PreviewReplaceCommand = new RelayCommand<PreviewReplaceOption>(_editorInterop.PreviewReplaceOptionSelected);

            // The editor jobs' entries: each is the command of the class that does the job, or its method.
            NewProjectCommand = new RelayCommand(projectLoader.NewProject);
            OpenProjectCommand = new RelayCommand(projectLoader.OpenProject);
            NewProjectFromTemplateCommand = new RelayCommand(projectLoader.NewProjectFromTemplate);
            OpenRecentProjectCommand = new RelayCommand<string>(path => projectLoader.OpenProject(path, Path.GetFileNameWithoutExtension(path)));
            OpenRecentRecordingCommand = new RelayCommand<string>(path => mediaImporter.ImportFiles(new[] { path }, ImportOrigin.MediaBin, ImportSource.MenuItem));
            // The preferences get a view model of their own each time, as closing the dialog disposes it;
            // OK keeps the choices, cancel keeps nothing.
            ShowPreferencesCommand = new RelayCommand(() =>
            {
                var preferences = (Preferences.PreferencesViewModel)resolve(typeof(Preferences.PreferencesViewModel));
                if (reusableDialogWrapper.ShowReusableDialog(new Preferences.PreferencesDialog { ViewModel = preferences }) == WPFSharedFiles.Dialogs.ReusableDialogButtonType.PrimaryButton)
                    preferences.SaveChoices();
            });
            // The File menu's package export and zipped project import.
            PackageExport = (Packaging.PackageExportViewModel)resolve(typeof(Packaging.PackageExportViewModel));
            ProjectImporter = (IProjectImporter)resolve(typeof(IProjectImporter));
            _homeWindowFactory = homeWindowFactory ?? throw new ArgumentNullException(nameof(homeWindowFactory));
            ShowHomeWindowCommand = new RelayCommand(() => _homeWindowFactory.CreateWindow().Show());
            SaveTemplate = saveTemplate;
            ProjectExporter = projectExporter;
            MainWindowCommands = mainWindowCommands;
            ZoomMediaImporter = zoomMediaImporter;
            Library = library;
            ShareManager = shareManager;
            ThemeManagerDisplayer = themeManagerDisplayer;
            RecorderFlyOut = recorderFlyOut;
            DragState = dragState;
            MediaImporter = mediaImporter;
            PathHelper = pathHelper;
            MasterGainSlider = masterGainSlider;
            OnboardingToolTips = onboardingToolTips;
            // What the timeline's drop of media and files works through.
            (TimelineTabContainer, EventAggregator, EditingAnalyticsEventTracker) = (timelineTabContainer, eventAggregator, editingAnalyticsEventTracker);
            // Files of the library's archive type dropped on the window go to the library.
            ExplorerDropFormats = new[] { new EditorWindow.ExplorerDragDropFormat(".libzip", this, true) };
            // The timeline's container in the main window, which can float in a window of its own.
            _detachableContainersProvider.RegisterDetachableContainer(DetachableContainerID.Timeline, new DetachableContainer.DetachableContainerViewModel(
                new DetachableContainer.DetachedWindowProperties { WindowViewModel = this, ResizeMode = System.Windows.ResizeMode.CanResize }, new DetachableContainer.DetachedWindowCreator()));

            // The recent lists are read again when a load completes and when the editor says they changed.
            projectLoadService.ProjectLoadComplete += (sender, e) => RaiseRecentListsChanged();
            eventAggregator.GetEvent<RecentProjectsUpdatedEvent>().Subscribe(RaiseRecentListsChanged);
            eventAggregator.GetEvent<RecentRecordingsUpdatedEvent>().Subscribe(RaiseRecentListsChanged);

            // The title names the project the editor reports open (none for a new project or a template).
            _editorInterop.ProjectFileNameChanged += (sender, e) => ProjectTitle.ProjectFileName = Path.GetFileNameWithoutExtension(e.ProjectFileName);
        }

        /// <summary>
        /// The open project's title, which the window and its header show.
        /// </summary>
        public ProjectTitleViewModel ProjectTitle { get; } = new ProjectTitleViewModel();

        public ICommand NewProjectCommand { get; }
        public ICommand OpenProjectCommand { get; }
        public ICommand NewProjectFromTemplateCommand { get; }
        public ICommand OpenRecentProjectCommand { get; }
        public ICommand OpenRecentRecordingCommand { get; }
        public ICommand ShowPreferencesCommand { get; }
        public ICommand ShowHomeWindowCommand { get; }
        public ISaveTemplateViewModel SaveTemplate { get; }
        public IProjectExporter ProjectExporter { get; }
        public IMainWindowCommandProvider MainWindowCommands { get; }
        public ZoomMediaImporter ZoomMediaImporter { get; }
        public Library.LibraryViewModel Library { get; }
        public ShareManager ShareManager { get; }
        public Theming.IThemeManagerDisplayer ThemeManagerDisplayer { get; }
        public Packaging.PackageExportViewModel PackageExport { get; }
        public IProjectImporter ProjectImporter { get; }
        public IEditorRecorderFlyOutViewModel RecorderFlyOut { get; }
        public IDragState DragState { get; }
        public IMediaImporter MediaImporter { get; }
        public WPFSharedFiles.Paths.IPathHelper PathHelper { get; }
        public IMasterGainSliderViewModel MasterGainSlider { get; }
        /// <summary>
        /// The onboarding tips, which the window's tips toggle turns on or off.
        /// </summary>
        public WPFCommonFiles.Onboarding.IOnboardingToolTips OnboardingToolTips { get; }
        public ITimelineTabContainerViewModel TimelineTabContainer { get; }
        public IEventAggregator EventAggregator { get; }
        public WPFCommonFiles.Analytics.IEditingAnalyticsEventTracker EditingAnalyticsEventTracker { get; }
        public IEnumerable<EditorWindow.ExplorerDragDropFormat> ExplorerDropFormats { get; }

        /// <summary>
        /// The recent projects as the editor keeps them, newest first.
        /// </summary>
        public IEnumerable<string> RecentProjects => _editorInterop.GetRecentProjects();

        /// <summary>
        /// The recordings the editor last received, newest first.
        /// </summary>
        public IEnumerable<string> RecentRecordings => _editorInterop.GetRecentRecordings();

        private void RaiseRecentListsChanged()
        {
            OnPropertyChanged(nameof(RecentProjects));
            OnPropertyChanged(nameof(RecentRecordings));
        }

        /// <summary>
        /// Library archives dropped on the window.
        /// </summary>
        public void ImportFiles(IEnumerable<string> files)
        {
            DropLibzipsFromExplorer(files);
        }

        public IToolManager ToolManager { get; }
        public IReadOnlyDictionary<DetachableContainerID, IDetachableContainerViewModel> DetachableContainers => _detachableContainersProvider.DetachableContainers;
        public IWindowPlacementRestorer WindowPlacementRestorer { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }
        public IMediaProvider MediaProvider { get; }
        public CanvasViewModel CanvasVM { get; }
        public ICanvasModeViewModel CanvasModeViewModel { get; }
        public IMediaBinViewModel MediaBinVM { get; }
        public IDelayedWaveformTracker DelayedWaveformTracker { get; }
        public ITimelineViewModel TimelineVM { get; }
        public ICommand PreviewContextMenuCommand { get; }
        public ICommand PreviewReplaceCommand { get; }
        public bool MainWindowHwndSet { get; private set; }

        public void Initialize()
        {
            ToolManager.Initialize();
        }

        public void WindowDeactivated()
        {
            _editorInterop.WindowDeactivated();
        }

        public void SetEditorWnd(nint mainWindowHandle)
        {
            _editorInterop.SetEditorWnd(mainWindowHandle);
            MainWindowHwndSet = true;
        }

        /// <summary>
        /// The editor decides, e.g. after asking to save unsaved changes.
        /// </summary>
        public bool OnClosing()
        {
            return _editorInterop.CanClose();
        }

        public void CleanUp()
        {
            ToolManager.CleanUp();
            CanvasVM.Dispose();
            _editorInterop.CleanUp();
        }

        public void CacheUserProfile()
        {
            _editorInterop.CacheUserProfile();
        }

        public void SaveConfig()
        {
            _editorInterop.SaveConfig();
        }

        public void DropFromExplorerToLibrary(List<string> filePath, string destinationName)
        {
            _droppedContentHandler.DropFromExplorerToLibrary(filePath, destinationName);
        }

        public void DropLibzipsFromExplorer(IEnumerable<string> libzipFiles)
        {
            _droppedContentHandler.DropLibzipsFromExplorer(libzipFiles);
        }
    }
}
