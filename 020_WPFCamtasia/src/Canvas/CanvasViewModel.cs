/*
 * Places a native canvas object in one of three hosts (the main window, a detached window or a
 * fullscreen window) and forwards zoom and centring commands to ICanvasGate. The static window
 * properties and the flags record where the canvas currently lives. ShowCanvasInMainWindow is
 * derived from the detached and fullscreen flags. Moving to fullscreen goes through the detached
 * window: closing it with _shouldShowFullscreen set makes its Closed handler open the fullscreen
 * window. Closing fullscreen reopens a detached window unless _shouldDetachCanvasOnCloseFullscreen
 * was cleared. Attaching recreates the canvas on the host handle and size given earlier through
 * SetMainWindowCanvasHost and SetMainWindowCanvasHostSize.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles;
using NeverTranslateNS;
using Prism.Commands;
using Prism.Mvvm;
using WPFCamtasia.Interfaces;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.WindowPlacement;
using WPFElementsRes.Properties;
using WPFSharedFiles.DpiAware;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.Canvas
{
    public class CanvasViewModel : BindableBase, IDisposable
    {

        /// <summary>
        /// Zoom presets, where OptionVal 1 means 100% and 0.25 means 25%; the labels come from
        /// localized resources.
        /// </summary>
        public ObservableCollection<CanvasOptionsItem> CanvasOptions { get; } = new ObservableCollection<CanvasOptionsItem>()
        {
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_25Percent, OptionVal = .25 },
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_50Percent, OptionVal = .5 },
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_75Percent, OptionVal =  .75 },
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_100Percent, OptionVal = 1 },
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_200Percent, OptionVal = 2 },
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_300Percent, OptionVal = 3},
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_800Percent, OptionVal = 8},
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_1200Percent, OptionVal = 12},
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_1600Percent, OptionVal = 16},
            new CanvasOptionsItem() {OptionName = Resources.IDS_Canvas_2000Percent, OptionVal = 20}
        };
        private readonly ICanvasGate _canvasGate;
        private readonly ICanvasWindowCreator _canvasWindowCreator;
        private readonly IWindowPlacementRestorer _windowPlacementRestorer;
        private readonly IWindowPositioner _windowPositioner;
        private readonly ICanvasMediator _canvasMediator;
        /// <summary>
        /// Handle and size of the main window's canvas host, used only by AttachCanvas to recreate
        /// the canvas there; they stay zero until the setters are called.
        /// </summary>
        private IntPtr _mainWindowCanvasHost;
        private int _mainWindowCanvasHostWidth;
        private int _mainWindowCanvasHostHeight;
        /// <summary>
        /// Read when fullscreen closes: true reopens a detached window, false leaves the canvas
        /// attached to the main window. It is reset to true after every fullscreen close.
        /// </summary>
        private bool _shouldDetachCanvasOnCloseFullscreen = true; 
        /// <summary>
        /// Set by ExpandFullscreen and read by the detached window's Closed handler, which then
        /// opens fullscreen instead of attaching; cleared when the fullscreen window closes.
        /// </summary>
        private bool _shouldShowFullscreen;
        private bool _detachedCanvasWindowActive;
        /// <summary>
        /// Display text for the current zoom, rewritten by CanvasZoomUpdateHandler as a whole
        /// percentage.
        /// </summary>
        private string _canvasZoom = Resources.IDS_Canvas_100Percent;
        private bool _alwaysFitCanvasToWindow;
        private bool _fullscreenCanvasActive;
        private ICommand _setCanvasZoomLevelCommand;
        private ICommand _canvasZoomInCommand;
        private ICommand _canvasZoomOutCommand;
        private ICommand _canvasZoomToFillCommand;
        private ICommand _canvasZoomTo100Command;
        private ICommand _centerCanvasCommand;
        private ICommand _canvasCommand;
        private ICommand _fullscreenCommand;

        /// <summary>
        /// Static, so every instance sees the same windows; each is null when that window is not
        /// open.
        /// </summary>
        public static IWindow DetachedCanvasWindow { get; private set; }
        public static IWindow FullscreenCanvasWindow { get; private set; }

        public CanvasViewModel(ICanvasGate canvasGate, ICanvasWindowCreator canvasWindowCreator,
            IWindowPlacementRestorer windowPlacementRestorer, IWindowPositioner windowPositioner, ICanvasModeViewModel canvasModeViewModel,
            ICanvasMediator canvasMediator)
        {
            _canvasGate = canvasGate ?? throw new ArgumentNullException(nameof(canvasGate));
            _canvasWindowCreator = canvasWindowCreator ?? throw new ArgumentNullException(nameof(canvasWindowCreator));
            _windowPlacementRestorer = windowPlacementRestorer ?? throw new ArgumentNullException(nameof(windowPlacementRestorer));
            _windowPositioner = windowPositioner ?? throw new ArgumentNullException(nameof(windowPositioner));
            _canvasMediator = canvasMediator ?? throw new ArgumentNullException(nameof(canvasMediator));
            CanvasModeViewModel = canvasModeViewModel ?? throw new ArgumentNullException(nameof(canvasModeViewModel));
            // Zoom and fit changes reported by the gate flow back into CanvasZoom and
            // AlwaysFitCanvasToWindow; Dispose removes this subscription.
            _canvasGate.CanvasZoomUpdated += CanvasZoomUpdateHandler;
            // Restore, minimize and attach requests go through Try wrappers that act only while
            // the canvas is outside the main window; detach and attach-and-close rely on their own
            // guards.
            _canvasMediator.RestoreDetachedCanvasRequested += (_, __) => TryRestoreDetachedCanvas();
            _canvasMediator.MinimizeDetachedCanvasRequested += (_, __) => TryMinimizeDetachedCanvas();
            _canvasMediator.AttachCanvasRequested += (_, __) => TryAttachCanvas();
            _canvasMediator.DetachCanvasRequested += (_, __) => DetachCanvas();
            _canvasMediator.AttachCanvasAndCloseWindowRequested += (_, __) => AttachCanvasAndCloseWindow();
        }

        public ICanvasModeViewModel CanvasModeViewModel { get; }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _canvasGate.CanvasZoomUpdated -= CanvasZoomUpdateHandler;
            }
        }

        /// <summary>
        /// Only drops the static references; it neither closes the windows nor unhooks their
        /// handlers.
        /// </summary>
        public static void ResetCanvasWindows()
        {
            DetachedCanvasWindow = null;
            FullscreenCanvasWindow = null;
        }


        private void TryMinimizeDetachedCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                MinimizeDetachedCanvas();
            }
        }

        private void TryRestoreDetachedCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                RestoreDetachedCanvas();
            }
        }
        private void TryAttachCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                AttachCanvasAndCloseWindow();
            }
        }

        /// <summary>
        /// Must be set before any attach, because AttachCanvas recreates the canvas on this handle.
        /// </summary>
        public void SetMainWindowCanvasHost(IntPtr hwndHostMainWindow)
        {
            _mainWindowCanvasHost = hwndHostMainWindow;
        }

        public void SetMainWindowCanvasHostSize(int width, int height)
        {
            _mainWindowCanvasHostWidth = width;
            _mainWindowCanvasHostHeight = height;
        }

        public void CreateCanvasObject(IntPtr hwndHost, int width, int height)
        {
            _canvasGate.CreateCanvasObject(hwndHost, width, height);
        }

        public IntPtr GetCanvasObject()
        {
            return _canvasGate.GetCanvasObject();
        }

        public void ResizeCanvasObject(int newWidth, int newHeight)
        {
            _canvasGate.ResizeCanvasObject(newWidth, newHeight);
        }

        public bool CanZoomCanvas()
        {
            return _canvasGate.CanZoomCanvas();
        }

        /// <summary>
        /// In the detached case AttachCanvas clears both flags, so when Close raises Closed, that
        /// handler's own AttachCanvas call returns early because ShowCanvasInMainWindow is already
        /// true.
        /// </summary>
        private void AttachCanvasAndCloseWindow()
        {
            if (DetachedCanvasWindowActive)
            {
                AttachCanvas();
                DetachedCanvasWindow.Close();
            }
            else if (FullscreenCanvasActive)
            {
                AttachCanvas();
                // AttachCanvas has already cleared both flags; clearing this flag stops the Closed
                // handler from reopening a detached window. It is set back to true once the
                // fullscreen window has closed, and by ToggleFullscreen.
                _shouldDetachCanvasOnCloseFullscreen = false;
                CloseFullscreen();
            }
        }

        /// <summary>
        /// Returns early if a detached window already exists, so repeated requests never open a
        /// second window.
        /// </summary>
        private void DetachCanvas()
        {
            if (DetachedCanvasWindow != null)
            {
                return;
            }

            DetachedCanvasWindow = _canvasWindowCreator.CreateDetachedCanvasWindow();
            // The handlers are hooked before Show so that SourceInitialized, which restores the
            // saved placement, fires on this window.
            DetachedCanvasWindow.SourceInitialized += DetachCanvasWindowOnSourceInitialized;
            DetachedCanvasWindow.Closing += DetachCanvasWindowOnClosing;
            DetachedCanvasWindow.Closed += DetachCanvasWindowOnClosed;
            DetachedCanvasWindow.StateChanged += DetachCanvasWindowOnStateChanged;
            DetachedCanvasWindow.Show();
            DetachedCanvasWindowActive = true;
        }

        /// <summary>
        /// Text only; setting it does not change the zoom, which is driven through the gate and its
        /// commands.
        /// </summary>
        public string CanvasZoom
        {
            get => _canvasZoom;
            set
            {
                if (SetProperty(ref _canvasZoom, value))
                {
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// ShowCanvasInMainWindow is raised on every set, even when the value is unchanged, because
        /// it is derived from this flag.
        /// </summary>
        public bool DetachedCanvasWindowActive
        {
            get => _detachedCanvasWindowActive;
            set
            {
                SetProperty(ref _detachedCanvasWindowActive, value);
                RaisePropertyChanged(nameof(ShowCanvasInMainWindow));
            }
        }
        /// <summary>
        /// True only when the canvas is neither in a detached window nor in fullscreen.
        /// </summary>
        public bool ShowCanvasInMainWindow => !DetachedCanvasWindowActive && !_fullscreenCanvasActive;

        public bool AlwaysFitCanvasToWindow
        {

            get => _alwaysFitCanvasToWindow;
            set
            {
                // The gate is told only on a real change, so when CanvasZoomUpdateHandler writes
                // back the value the gate already reported, the call is not repeated.
                if (SetProperty(ref _alwaysFitCanvasToWindow, value))
                {
                    _canvasGate.ToggleCanvasFit(AlwaysFitCanvasToWindow);
                    RaisePropertyChanged();
                }
            }
        }

        public bool FullscreenCanvasActive
        {
            get => _fullscreenCanvasActive;
            set
            {
                SetProperty(ref _fullscreenCanvasActive, value);
                RaisePropertyChanged(nameof(ShowCanvasInMainWindow));
            }
        }

        private void CanvasZoomUpdateHandler(object sender, CanvasZoomEventArgs e)
        {
            // P0 multiplies by 100 and rounds to a whole percent, so a level of 0.25 becomes 25
            // with the current culture's percent sign, and 1.005 becomes 101 (or 100, depending on
            // rounding of the binary value).
            CanvasZoom = e.CanvasZoomLevel.ToString(NeverTranslateClass.NeverTranslate("P0"), CultureInfo.CurrentCulture);
            AlwaysFitCanvasToWindow = e.CanvasFit;
        }

        /// <summary>
        /// Prefers the detached window; the fullscreen window is minimized only when no detached
        /// window exists. With neither, nothing happens.
        /// </summary>
        private void MinimizeDetachedCanvas()
        {
            if (DetachedCanvasWindow != null)
            {
                DetachedCanvasWindow.WindowState = WindowState.Minimized;
            }
            else if (FullscreenCanvasWindow != null)
            {
                FullscreenCanvasWindow.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// A detached window returns to its saved placement; a fullscreen window is maximized again
        /// and brought to the front.
        /// </summary>
        private void RestoreDetachedCanvas()
        {
            if (DetachedCanvasWindow != null)
            {
                _windowPlacementRestorer.RestoreWindowPlacement(DetachedCanvasWindow, RestorableWindowType.DetachedCanvas);
            }
            else if (FullscreenCanvasWindow != null)
            {
                FullscreenCanvasWindow.WindowState = WindowState.Maximized;
                FullscreenCanvasWindow.Activate();
            }
        }

        /// <summary>
        /// Does nothing when already attached, which makes repeated calls harmless. Otherwise it
        /// recreates the canvas on the stored main-window host, then clears both flags.
        /// </summary>
        private void AttachCanvas()
        {
            if (ShowCanvasInMainWindow)
            {
                return;
            }

            _canvasGate.CreateCanvasObject(_mainWindowCanvasHost, _mainWindowCanvasHostWidth, _mainWindowCanvasHostHeight);
            DetachedCanvasWindowActive = false;
            FullscreenCanvasActive = false;
        }

        private void DetachCanvasWindowOnSourceInitialized(object sender, EventArgs e)
        {
            // When no saved placement is restored (the call returns false), the window is centred
            // on the screen that holds the mouse.
            if (!_windowPlacementRestorer.RestoreWindowPlacement(DetachedCanvasWindow, RestorableWindowType.DetachedCanvas))
            {
                _windowPositioner.CenterWindowOnScreenWithMouse(DetachedCanvasWindow.GetHwnd());
            }
        }

        /// <summary>
        /// Saves placement on every minimize, maximize or restore, so the last state survives an
        /// unexpected close.
        /// </summary>
        private void DetachCanvasWindowOnStateChanged(object sender, EventArgs e)
        {
            _windowPlacementRestorer.SaveWindowPlacement(DetachedCanvasWindow, RestorableWindowType.DetachedCanvas);
        }

        /// <summary>
        /// StateChanged is unhooked before the final save, so any state change during closing
        /// cannot overwrite the placement saved here.
        /// </summary>
        private void DetachCanvasWindowOnClosing(object sender, CancelEventArgs e)
        {
            DetachedCanvasWindow.Closing -= DetachCanvasWindowOnClosing;
            DetachedCanvasWindow.StateChanged -= DetachCanvasWindowOnStateChanged;
            _windowPlacementRestorer.SaveWindowPlacement(DetachedCanvasWindow, RestorableWindowType.DetachedCanvas);
        }

        /// <summary>
        /// CreateFullScreenCanvasWindow reads DetachedCanvasWindow.Left and Top, so the branch must
        /// run before the reference is nulled at the end.
        /// </summary>
        private void DetachCanvasWindowOnClosed(object sender, EventArgs e)
        {
            DetachedCanvasWindow.Closed -= DetachCanvasWindowOnClosed;
            if (_shouldShowFullscreen)
            {
                CreateFullScreenCanvasWindow();
            }
            else
            {
                AttachCanvas();
            }

            // In the fullscreen branch ShowCanvasInMainWindow stays false, because
            // FullscreenCanvasActive was already set to true.
            DetachedCanvasWindowActive = false;
            DetachedCanvasWindow = null;
        }

        /// <summary>
        /// Marking detached as active before Close keeps ShowCanvasInMainWindow false while the
        /// Closed handler opens the new detached window. Trace: flag true, then
        /// DetachedCanvasWindowActive becomes true, Close runs, Closed calls DetachCanvas, and
        /// finally FullscreenCanvasActive becomes false.
        /// </summary>
        private void CloseFullscreen()
        {
            if (_shouldDetachCanvasOnCloseFullscreen)
            {
                DetachedCanvasWindowActive = true;
            }
            FullscreenCanvasWindow.Close();
        }

        private void ExpandFullscreen()
        {
            // Read by the detached window's Closed handler. If no detached window is open, nothing
            // changes.
            if (DetachedCanvasWindowActive && DetachedCanvasWindow != null)
            {
                _shouldShowFullscreen = true;
                DetachedCanvasWindow.Close();
            }
        }

        private void CreateFullScreenCanvasWindow()
        {
            // Passes the detached window's Left and Top, so this works only while
            // DetachedCanvasWindow is still set, that is, inside its Closed handler.
            FullscreenCanvasWindow = _canvasWindowCreator.CreateFullscreenCanvasWindow(DetachedCanvasWindow.Left, DetachedCanvasWindow.Top);
            FullscreenCanvasWindow.Closed += FullscreenWindow_Closed;
            FullscreenCanvasWindow.Loaded += FullscreenWindow_Loaded;
            FullscreenCanvasWindow.Show();
            FullscreenCanvasActive = true;
        }

        private void FullscreenWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Maximized on Loaded, after the window has been placed at the given Left and Top.
            FullscreenCanvasWindow.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// DetachCanvas runs while FullscreenCanvasWindow is still set, and the flags are reset
        /// afterwards, so the next fullscreen session starts from the defaults.
        /// </summary>
        private void FullscreenWindow_Closed(object sender, EventArgs e)
        {
            if (_shouldDetachCanvasOnCloseFullscreen)
            {
                DetachCanvas();
            }

            _shouldShowFullscreen = false;
            _shouldDetachCanvasOnCloseFullscreen = true;
            FullscreenCanvasActive = false;

            FullscreenCanvasWindow.Closed -= FullscreenWindow_Closed;
            FullscreenCanvasWindow.Loaded -= FullscreenWindow_Loaded;
            FullscreenCanvasWindow = null;
        }

        /// <summary>
        /// The parameter is ignored; this only adapts the parameterless check to the signature that
        /// DelegateCommand&lt;double?&gt; requires.
        /// </summary>
        private bool CanZoomCanvas(double? zoomLevel)
        {
            return CanZoomCanvas();
        }

        /// <summary>
        /// A null parameter, such as a binding with no value, is ignored.
        /// </summary>
        private void SetCanvasZoomLevel(double? zoomAmount)
        {
            if (zoomAmount != null)
            {
                _canvasGate.CanvasSetZoomLevel((double)zoomAmount);
            }
        }

        /// <summary>
        /// Each command is created on first access and then cached, so bindings always receive the
        /// same instance.
        /// </summary>
        public ICommand SetCanvasZoomLevelCommand =>
            _setCanvasZoomLevelCommand ?? (_setCanvasZoomLevelCommand = new DelegateCommand<double?>(SetCanvasZoomLevel, CanZoomCanvas));


        private void CanvasZoomIn()
        {
            _canvasGate.ZoomIn();
        }
        public ICommand CanvasZoomInCommand =>
            _canvasZoomInCommand ?? (_canvasZoomInCommand = new DelegateCommand(CanvasZoomIn, CanZoomCanvas));

        private void CanvasZoomOut()
        {
            _canvasGate.ZoomOut();
        }
        public ICommand CanvasZoomOutCommand =>
            _canvasZoomOutCommand ?? (_canvasZoomOutCommand = new DelegateCommand(CanvasZoomOut, CanZoomCanvas));

        private void CanvasZoomToFill()
        {
            _canvasGate.ZoomToFill();
        }
        public ICommand CanvasZoomToFillCommand =>
            _canvasZoomToFillCommand ?? (_canvasZoomToFillCommand = new DelegateCommand(CanvasZoomToFill, CanZoomCanvas));

        /// <summary>
        /// Uses the same path as choosing the 1.0 preset.
        /// </summary>
        private void CanvasZoomTo100()
        {
            SetCanvasZoomLevel(1.0);
        }
        public ICommand CanvasZoomTo100Command =>
            _canvasZoomTo100Command ?? (_canvasZoomTo100Command = new DelegateCommand(CanvasZoomTo100, CanZoomCanvas));

        private void CanvasCenter()
        {
            _canvasGate.CenterCanvas();
        }
        /// <summary>
        /// No can-execute check, so centring stays enabled even when CanZoomCanvas returns false.
        /// </summary>
        public ICommand CenterCanvasCommand =>
            _centerCanvasCommand ?? (_centerCanvasCommand = new DelegateCommand(CanvasCenter));

        /// <summary>
        /// The parameter is the current detached state. True attaches and closes whichever window
        /// holds the canvas (fullscreen included), false detaches it, and null does nothing.
        /// </summary>
        private void DetachOrAttachCanvas(bool? detachedCanvasWindowActive)
        {
            if (detachedCanvasWindowActive != null)
            {
                if (detachedCanvasWindowActive == true)
                {
                    AttachCanvasAndCloseWindow();
                }
                else
                {
                    DetachCanvas();
                }
            }
            
        }
        public ICommand CanvasCommand =>
            _canvasCommand ?? (_canvasCommand = new DelegateCommand<bool?>(DetachOrAttachCanvas, (unused) => true));

        /// <summary>
        /// From fullscreen, this returns to a detached window. Otherwise it goes fullscreen, but
        /// only if a detached window is open.
        /// </summary>
        private void ToggleFullscreen()
        {
            if (FullscreenCanvasActive)
            {
                // Forced to true so that closing fullscreen this way always reopens the detached
                // window.
                _shouldDetachCanvasOnCloseFullscreen = true;
                CloseFullscreen();
            }
            else
            {
                ExpandFullscreen();
            }
        }
        public ICommand FullscreenCommand =>
            _fullscreenCommand ?? (_fullscreenCommand = new DelegateCommand(ToggleFullscreen, () => true));
    }
}
