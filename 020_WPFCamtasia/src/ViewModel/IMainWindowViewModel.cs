/*
 * Contract of the main window view model. It groups lifecycle calls, from Initialize through
 * closing and cleanup, with profile caching and config saving. It exposes the native window handle
 * and the editor's major child view models: canvas, media bin, timeline, tool manager, detachable
 * containers and the recorder fly-out. It also handles files and libzip archives dropped from
 * Explorer.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFCamtasia.Canvas;
using WPFCamtasia.MediaBin;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.WindowPlacement;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.Waveform;

namespace WPFCamtasia.ViewModel
{
    public interface IMainWindowViewModel
    {
        void Initialize();
        void WindowDeactivated();
        /// <summary>
        /// Takes an nint, a native-sized integer, for the window handle; MainWindowHwndSet is the
        /// matching flag.
        /// </summary>
        void SetEditorWnd(nint mainWindowHandle);
        /// <summary>
        /// The only lifecycle call that returns a value; the others return void.
        /// </summary>
        bool OnClosing();
        void CleanUp();
        void CacheUserProfile();
        void SaveConfig();
        IToolManager ToolManager { get; }
        /// <summary>
        /// Read-only dictionary keyed by DetachableContainerID, so callers can find a container but
        /// can't add or remove one.
        /// </summary>
        IReadOnlyDictionary<DetachableContainerID, IDetachableContainerViewModel> DetachableContainers { get; }
        IWindowPlacementRestorer WindowPlacementRestorer { get; }
        ITimelineCommandProvider TimelineCommandProvider { get; }
        IMediaProvider MediaProvider { get; }
        CanvasViewModel CanvasVM { get; }
        ICanvasModeViewModel CanvasModeViewModel { get; }
        IMediaBinViewModel MediaBinVM { get; }
        IDelayedWaveformTracker DelayedWaveformTracker { get; }
        ITimelineViewModel TimelineVM { get; }
        /// <summary>
        /// The record button's fly-out.
        /// </summary>
        Recorder.IEditorRecorderFlyOutViewModel RecorderFlyOut { get; }
        /// <summary>
        /// filePath is a List, so one call can carry several dropped paths along with one
        /// destination name.
        /// </summary>
        void DropFromExplorerToLibrary(List<string> filePath, string destinationName);

        /// <summary>
        /// Imports library archives given a collection of files obtained from Explorer drag/drop or clipboard files.
        /// </summary>
        /// <param name="libzipFiles">The collection of libzip files.</param>
        void DropLibzipsFromExplorer(IEnumerable<string> libzipFiles);

        /// <summary>
        /// Read-only here, with no setter, so only the implementation changes it.
        /// </summary>
        bool MainWindowHwndSet { get; }

        ICommand PreviewContextMenuCommand { get; }

        ICommand PreviewReplaceCommand { get; }
    }
}
