using System;
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies;
using WPFCamtasia.Canvas;
using WPFCamtasia.DragState;
using WPFCamtasia.MediaBin;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.WindowPlacement;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.Waveform;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The main window's view model: hands out the editor panes' view models and passes the
    /// window's own events (handle, deactivation, closing, drops from Explorer, the preview
    /// context menus) on to the editor.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IDroppedContentHandler _droppedContentHandler;
        private readonly IDetachableContainersProvider _detachableContainersProvider;

        public MainWindowViewModel(IEditorInterop editorInterop, IDroppedContentHandler droppedContentHandler, IDetachableContainersProvider detachableContainersProvider,
            IToolManager toolManager, IWindowPlacementRestorer windowPlacementRestorer, ITimelineCommandProvider timelineCommandProvider, IMediaProvider mediaProvider,
            CanvasViewModel canvasVM, ICanvasModeViewModel canvasModeViewModel, IMediaBinViewModel mediaBinVM, IDelayedWaveformTracker delayedWaveformTracker, ITimelineViewModel timelineVM)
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
