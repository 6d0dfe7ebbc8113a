/*
 * Keeps the editor canvas in one of three places: the main window's host, a separate undocked
 * window, or a full-screen window. It also forwards crop, pan, fit and zoom choices to
 * IEditorInterop. Moves between places are driven by window Closed events: ExpandFullscreen closes
 * the undocked window and its Closed handler opens full screen, while closing full screen reopens
 * the undocked window unless _ShouldDetachCanvasOnCloseFullScreen was cleared. Returning to the
 * main window recreates the canvas object in the host handle and size given earlier through
 * SetMainWindowCanvasHost and SetMainWindowCanvasHostSize. The two window fields are static and
 * shared by every instance, whereas the active flags belong to each instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using WPFCamtasia.Extensibility.Contexts;
using WPFCamtasia.Interfaces;
using WPFCommonFiles;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using NeverTranslateNS;

namespace WPFCamtasia.ViewModel
{
    public class CanvasViewModel : ViewModelBase
    {
        private readonly IEditorInterop _editorInteropManager;
        private readonly CaptionsViewModel _captionsVM;
        private readonly IWindowPosition _mainWindowPosition;
        private readonly ICanvasWindowCreator _canvasWindowCreator;
        private IntPtr _MainWindowCanvasHost;
        /// <summary>
        /// Static, so shared by all instances; set in DetachCanvas and cleared only at the end of
        /// UnDockCanvasWindowOnClosed.
        /// </summary>
        private static UI.UndockedCanvasWindow _UndockCanvasWindow;
        /// <summary>
        /// Static like _UndockCanvasWindow; set in CreateFullScreenWindow and cleared as the last
        /// step of FullscreenWindow_Closed.
        /// </summary>
        private static Window _FullscreenWindow;
        private int _MainWindowCanvasHostWidth;
        private int _MainWindowCanvasHostHeight;
        /// <summary>
        /// When true, closing full screen marks the canvas undocked and reopens the undocked
        /// window; FullscreenWindow_Closed sets it back to true after every full-screen close.
        /// </summary>
        private bool _ShouldDetachCanvasOnCloseFullScreen = true;
        /// <summary>
        /// Records that DisablePanWhileDragging turned pan off, so ReenablePanAfterDropping turns
        /// it back on only in that case.
        /// </summary>
        private bool _EnablePanAfterDragging;
        /// <summary>
        /// Set by ExpandFullscreen so that the undocked window's Closed handler opens full screen
        /// instead of reattaching; cleared when full screen closes.
        /// </summary>
        private bool _ShouldShowFullScreen;
        /// <summary>
        /// Undocked window state saved on minimize and reapplied on restore.
        /// </summary>
        private WindowState _CachedDetachedWindowState;
        /// <summary>
        /// Preset zoom choices; OptionVal is the zoom factor, for example 0.25 for the 25 percent
        /// label and 2 for 200 percent.
        /// </summary>
        public ObservableCollection<CanvasOptionsItem> CanvasOptions { get;  } = new ObservableCollection<CanvasOptionsItem>
        {
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_25Percent, OptionVal = 0.25 },
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_50Percent, OptionVal = 0.5 },
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_75Percent, OptionVal = 0.75 },
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_100Percent, OptionVal = 1 },
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_200Percent, OptionVal = 2 },
            new CanvasOptionsItem { OptionName = Resources.IDS_Canvas_300Percent, OptionVal = 3 }
        };

        /// <summary>
        /// Display text for the current zoom; starts as the 100 percent label and is replaced by
        /// the percent text built in CanvasZoomUpdateHandler.
        /// </summary>
        private string _CanvasZoom = Resources.IDS_Canvas_100Percent;

        /// <summary>
        /// Each Overridden flag inverts its stored Enabled flag when read; see the CropEnabled and
        /// PanEnabled getters.
        /// </summary>
        private bool _CropOverridden;
        private bool _CropEnabled;
        private bool _PanOverridden;
        private bool _PanEnabled;
        private bool _UndockedCanvasWindowActive;

        private bool _AlwaysFitCanvasToWindow;
        private bool _FullscreenActive;

        private ICommand _setCanvasZoomLevelCommand;
        private ICommand _canvasZoomInCommand;
        private ICommand _canvasZoomOutCommand;
        private ICommand _canvasZoomToFitCommand;
        private ICommand _CanvasCommand;
        private ICommand _FullscreenCommand;

        /// <summary>
        /// Throws for any null dependency, then subscribes to the interop's zoom updates, a
        /// subscription that Dispose removes.
        /// </summary>
        public CanvasViewModel(
            IEditorInterop editorInteropManager,
            CaptionsViewModel captionsVM,
            IWindowPosition mainWindowPosition,
            ICanvasWindowCreator canvasWindowCreator)
        {
            if (editorInteropManager == null)
            {
                throw new ArgumentNullException( "editorInteropManager" );
            }
            if (captionsVM == null)
            {
                throw new ArgumentNullException( "captionsVM" );
            }
            if (mainWindowPosition == null)
            {
                throw new ArgumentNullException( "mainWindowPosition" );
            }
            if (canvasWindowCreator == null)
            {
                throw new ArgumentNullException( "canvasWindowCreator" );
            }
            _editorInteropManager = editorInteropManager;
            _captionsVM = captionsVM;
            _mainWindowPosition = mainWindowPosition;
            _canvasWindowCreator = canvasWindowCreator;
            _editorInteropManager.CanvasZoomUpdated += CanvasZoomUpdateHandler;
        }

        //Use C# destructor syntax for finalization code.
        ~CanvasViewModel()
        {
            //Simply call Dispose(boolean).
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public bool IsUndockedCanvasActive()
        {
            return UndockedCanvasWindowActive;
        }

        public Window GetUndockedCanvasWindow()
        {
            return _UndockCanvasWindow;
        }

        public bool IsFullscreenActive()
        {
            return FullscreenActive;
        }

        public Window GetFullscreenWindow()
        {
            return _FullscreenWindow;
        }

        /// <summary>
        /// The three Try methods act only while the canvas is in the undocked or full-screen
        /// window; while it shows in the main window they do nothing.
        /// </summary>
        public void TryMinimizeDetachedCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                this.MinimizeDetachedCanvas();
            }
        }

        public void TryRestoreDetachedCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                this.RestoreDetachedCanvas();
            }
        }

        public void TryAttachCanvas()
        {
            if (!ShowCanvasInMainWindow)
            {
                this.AttachCanvasAndCloseWindow();
            }
        }

        /// <summary>
        /// Setting DefaultEditingEnabled turns both pan and crop off; the flag remembers that pan
        /// was on. When pan is already off nothing happens, so a later ReenablePanAfterDropping
        /// does nothing either.
        /// </summary>
        public void DisablePanWhileDragging()
        {
            if (!PanEnabled)
            {
                return;
            }

            _EnablePanAfterDragging = true;
            DefaultEditingEnabled = true;
        }

        /// <summary>
        /// Only pan is turned back on; crop, even if it was on before the drag, stays off.
        /// </summary>
        public void ReenablePanAfterDropping()
        {
            if (!_EnablePanAfterDragging)
            {
                return;
            } 
        
            _EnablePanAfterDragging = false;
            PanEnabled = true;
        }

        /// <summary>
        /// AttachCanvas recreates the canvas inside this handle, so it must be set before any
        /// return to the main window.
        /// </summary>
        public void SetMainWindowCanvasHost(IntPtr hwndHostMainWindow)
        {
            _MainWindowCanvasHost = hwndHostMainWindow;
        }

        public void SetMainWindowCanvasHostSize(int width, int height)
        {
            _MainWindowCanvasHostWidth = width;
            _MainWindowCanvasHostHeight = height;
        }

        public void CreateCanvasObject(IntPtr hwndHost, int width, int height)
        {
            _editorInteropManager.CreateCanvasObject(hwndHost, width, height);
        }

        public IntPtr GetCanvasObject()
        {
            if (_editorInteropManager == null)
            {
                return IntPtr.Zero;
            }
            return _editorInteropManager.GetCanvasObject();
        }

        public void ResizeCanvasObject(int newWidth, int newHeight)
        {
            if (_editorInteropManager == null)
            {
                return;
            }
            _editorInteropManager.ResizeCanvasObject(newWidth, newHeight);
        }

        public bool CanZoomCanvas()
        {
            return _editorInteropManager.CanZoomCanvas();
        }

        /// <summary>
        /// For the undocked window, AttachCanvas clears UndockedCanvasWindowActive before Close, so
        /// the Closed handler's own AttachCanvas returns early instead of recreating the canvas a
        /// second time. Full screen gets the same attach first, then closes with the detach flag
        /// cleared.
        /// </summary>
        public void AttachCanvasAndCloseWindow()
        {
            if (this.UndockedCanvasWindowActive)
            {
                this.AttachCanvas();
                _UndockCanvasWindow.Close();
            }
            else if (this.FullscreenActive)
            {
                this.AttachCanvas();
                // Cleared so that closing full screen neither marks the canvas undocked nor
                // reopens the undocked window. FullscreenWindow_Closed and ToggleFullscreen set it
                // back to true.
                _ShouldDetachCanvasOnCloseFullScreen = false;
                this.CloseFullscreen();
            }
        }

        /// <summary>
        /// Does nothing if an undocked window already exists. When the saved size is zero or the
        /// saved rectangle fails CheckPositionWithinMonitor, it falls back to 800 by 600 centered
        /// on a monitor.
        /// </summary>
        public void DetachCanvas()
        {
            if (_UndockCanvasWindow != null)
            {
                return;
            }
            _UndockCanvasWindow = _canvasWindowCreator.CreateUndockedCanvasWindow();
            var canvasWindowWithinMonitor = _mainWindowPosition.CheckPositionWithinMonitor(new Rect(DetachedCanvasLeft, DetachedCanvasTop, DetachedCanvasWidth, DetachedCanvasHeight));
            if (DetachedCanvasWidth == 0 || DetachedCanvasHeight == 0 || !canvasWindowWithinMonitor)
            {
                DetachedCanvasWidth = 800;
                DetachedCanvasHeight = 600;
                double dpiX;
                double dpiY;
                DPIHelper.GetDPI(out dpiX, out dpiY);
                Tuple<double, double> position;

                // When reached from FullscreenWindow_Closed, _FullscreenWindow is still set, so
                // the window centers on the full-screen monitor; otherwise it centers on the main
                // window's monitor.
                if(_ShouldDetachCanvasOnCloseFullScreen && _FullscreenWindow != null)
                {
                    position = ScreenHelper.GetCurrentMonitorCenterCoordinates(FullScreenCanvasLeft, FullScreenCanvasTop);
                }
                else
                {
                    var mainWindowPos = _mainWindowPosition.GetWindowPosition();
                    position = ScreenHelper.GetCurrentMonitorCenterCoordinates(mainWindowPos.Left, mainWindowPos.Top);
                }
                
                // With dpiX 1.5 and a center X of 1440, left = (1440 - 800 * 1.5 / 2) / 1.5 =
                // (1440 - 600) / 1.5 = 560; top is worked out the same way from the height.
                DetachedCanvasLeft = (int) ((position.Item1  - (DetachedCanvasWidth * dpiX / 2)) / dpiX);
                DetachedCanvasTop = (int) ((position.Item2 - (DetachedCanvasHeight * dpiY /2)) / dpiY);
            }
            // The Closed handler performs the move to full screen or back to the main window, so
            // it is hooked up before Show.
            _UndockCanvasWindow.Closed += UnDockCanvasWindowOnClosed;
            _UndockCanvasWindow.Show();
            UndockedCanvasWindowActive = true;
        }

        /// <summary>
        /// Flipping the override flips the effective CropEnabled, so the new effective value goes
        /// to the interop and all three dependent properties are notified.
        /// </summary>
        public bool CropOverridden
        {
            get => _CropOverridden; 
            set
            {
                if (_CropOverridden == value)
                {
                    return;
                }
                _CropOverridden = value;
                ReportCropChanged();
                OnPropertyChanged("CropOverridden");
                OnPropertyChanged("CropEnabled");
                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        public bool CropEnabled
        {
            // Stored value XOR override: stored true with the override on reads false.
            get => _CropEnabled ^ CropOverridden;
            set
            {
                // Captions are deselected on every set, even when the value does not change.
                _captionsVM.DeselectCaptions();
                // Compares with the stored value, not the XOR-ed one: with the override on and
                // stored false (reads true), setting true stores true, and the property then reads
                // false.
                if (_CropEnabled == value)
                {
                    return;
                }
                _CropEnabled = value;
                ReportCropChanged();
                OnPropertyChanged("CropEnabled");
                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        public bool PanOverridden
        {
            get => _PanOverridden; 
            set
            {
                if (_PanOverridden == value)
                {
                    return;
                }
                _PanOverridden = value;
                ReportPanChanged();
                OnPropertyChanged("PanOverridden");
                OnPropertyChanged("PanEnabled");
                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        public bool PanEnabled
        {
            // Same XOR rule as CropEnabled, using PanOverridden.
            get => _PanEnabled ^ PanOverridden;
            set
            {
                _captionsVM.DeselectCaptions();
                if (_PanEnabled == value)
                {
                    return;
                }
                _PanEnabled = value;
                ReportPanChanged();
                OnPropertyChanged("PanEnabled");
                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        public bool DefaultEditingEnabled
        {
            // True only while neither effective crop nor effective pan is on.
            get => !CropEnabled && !PanEnabled;
            set
            {
                _captionsVM.DeselectCaptions();
                if ((!CropEnabled && !PanEnabled) == value)
                {
                    return;
                }

                // Setting true clears the stored pan and crop flags, so with an override on the
                // effective value can remain true; setting false changes no state and only raises
                // the notification.
                if (value)
                {
                    PanEnabled = false;
                    CropEnabled = false;
                }

                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        public string CanvasZoom
        {
            get => _CanvasZoom;
            set
            {
                if (_CanvasZoom == value)
                {
                    return;
                }
                _CanvasZoom = value;
                OnPropertyChanged("CanvasZoom");
            }
        }

        public bool UndockedCanvasWindowActive
        {
            get => _UndockedCanvasWindowActive;
            set
            {
                // ShowCanvasInMainWindow derives from this flag, so it is notified as well.
                this.SetProperty(ref _UndockedCanvasWindowActive, value, "UndockedCanvasWindowActive");
                OnPropertyChanged("ShowCanvasInMainWindow");
            }
        }

        public bool ShowCanvasInMainWindow => !UndockedCanvasWindowActive && !_FullscreenActive;

        /// <summary>
        /// Saved undocked window bounds; DetachCanvas replaces them with 800 by 600 and
        /// whole-number centered coordinates when the width or height is zero or the rectangle is
        /// off-monitor.
        /// </summary>
        public double DetachedCanvasTop { get; set; }
        public double DetachedCanvasLeft { get; set; }
        public double DetachedCanvasWidth { get; set; }
        public double DetachedCanvasHeight { get; set; }
        /// <summary>
        /// First copied from the undocked window, then set to the monitor working area's top-left
        /// in FullscreenWindow_Loaded; DetachCanvas uses it to choose the monitor to center on.
        /// </summary>
        public double FullScreenCanvasLeft { get; set; }
        public double FullScreenCanvasTop { get; set; }

        /// <summary>
        /// The interop is told only about real changes, including changes that arrive from the
        /// interop's own zoom event.
        /// </summary>
        public bool AlwaysFitCanvasToWindow
        {
            get => _AlwaysFitCanvasToWindow;
            set
            {
                if (_AlwaysFitCanvasToWindow == value)
                {
                    return;
                }
                _AlwaysFitCanvasToWindow = value;
                _editorInteropManager.ToggleCanvasFit(AlwaysFitCanvasToWindow);
                OnPropertyChanged("AlwaysFitCanvasToWindow");
            }
        }

        public bool FullscreenActive
        {
            get => _FullscreenActive;
            set
            {
                this.SetProperty(ref _FullscreenActive, value, "FullscreenActive");
                OnPropertyChanged("ShowCanvasInMainWindow");
            }
        }

        private void CanvasZoomUpdateHandler(object sender, CanvasZoomEventArgs e)
        {
            // Rounded to three decimals before becoming percent text: a level of 0.25 becomes
            // "25%".
            var zoomLevel = Math.Round(e.CanvasZoomLevel, 3);
            CanvasZoom = (zoomLevel * 100).ToString() + NeverTranslateClass.NeverTranslate("%");
            AlwaysFitCanvasToWindow = e.CanvasFit
                ;
        }

        private void ReportCropChanged()
        {
            _editorInteropManager.SetCropEnabled(CropEnabled);
        }

        private void ReportPanChanged()
        {
            _editorInteropManager.SetPanEnabled(PanEnabled);
        }

        /// <summary>
        /// The undocked window's state is cached so RestoreDetachedCanvas can return to it; the
        /// full-screen window keeps no cached state.
        /// </summary>
        private void MinimizeDetachedCanvas()
        {
            if (_UndockCanvasWindow != null)
            {
                _CachedDetachedWindowState = _UndockCanvasWindow.WindowState;
                _UndockCanvasWindow.WindowState = WindowState.Minimized;
            }
            else if (_FullscreenWindow != null)
            {
                _FullscreenWindow.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Full screen is always restored to Maximized; the undocked window returns to the state
        /// saved at minimize, which is Normal if it was never minimized.
        /// </summary>
        private void RestoreDetachedCanvas()
        {
            if (_UndockCanvasWindow != null)
            {
                _UndockCanvasWindow.WindowState = _CachedDetachedWindowState;
                _UndockCanvasWindow.Activate();
            }
            else if (_FullscreenWindow != null)
            {
                _FullscreenWindow.WindowState = WindowState.Maximized;
                _FullscreenWindow.Activate();
            }
        }

        /// <summary>
        /// Returns early when the canvas already shows in the main window; otherwise it recreates
        /// the canvas object in the stored host and clears both active flags.
        /// </summary>
        private void AttachCanvas()
        {
            if (ShowCanvasInMainWindow)
            {
                return;
            }
            _editorInteropManager.CreateCanvasObject(_MainWindowCanvasHost, _MainWindowCanvasHostWidth,
                _MainWindowCanvasHostHeight);
            UndockedCanvasWindowActive = false;
            FullscreenActive = false;
        }

        /// <summary>
        /// Unhooks itself first. _UndockCanvasWindow is nulled only at the end because
        /// CreateFullScreenWindow reads the closing window's Top and Left.
        /// </summary>
        private void UnDockCanvasWindowOnClosed(object sender, EventArgs e)
        {
            _UndockCanvasWindow.Closed -= UnDockCanvasWindowOnClosed;
            if(_ShouldShowFullScreen == true)
            {
                this.CreateFullScreenWindow();
            }
            else
            {
                this.AttachCanvas();
            }

            UndockedCanvasWindowActive = false;
            _UndockCanvasWindow = null;
        }

        /// <summary>
        /// Setting UndockedCanvasWindowActive before Close keeps ShowCanvasInMainWindow false while
        /// the Closed handler reopens the undocked window.
        /// </summary>
        private void CloseFullscreen()
        {
            if (_ShouldDetachCanvasOnCloseFullScreen)
            {
                UndockedCanvasWindowActive = true;
            }
            _FullscreenWindow.Close();
        }

        private void ExpandFullscreen()
        {
            // Full screen is entered only from the undocked window's Closed handler. If no
            // undocked window is open, nothing changes.
            if (_UndockedCanvasWindowActive && _UndockCanvasWindow != null)
            {
                _ShouldShowFullScreen = true;
                _UndockCanvasWindow.Close();
            }
        }

        /// <summary>
        /// Takes the undocked window's position as a starting point; FullscreenWindow_Loaded
        /// replaces it with the monitor's working-area corner once the window is maximized.
        /// </summary>
        private void CreateFullScreenWindow()
        {
            _FullscreenWindow = _canvasWindowCreator.CreateFullscreenCanvasWindow();
            FullScreenCanvasTop = _UndockCanvasWindow.Top;
            FullScreenCanvasLeft = _UndockCanvasWindow.Left;
            _FullscreenWindow.Closed +=  FullscreenWindow_Closed;
            _FullscreenWindow.Loaded += FullscreenWindow_Loaded;
            _FullscreenWindow.Show();
            FullscreenActive = true;
        }

        private void FullscreenWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _FullscreenWindow.WindowState = WindowState.Maximized;
            var hwndSource = new WindowInteropHelper(_FullscreenWindow);
            var screen = Screen.FromHandle(hwndSource.Handle);
            FullScreenCanvasLeft = screen.WorkingArea.Left;
            FullScreenCanvasTop = screen.WorkingArea.Top;
        }

        /// <summary>
        /// DetachCanvas runs while _FullscreenWindow is still set so that it can center on the
        /// full-screen monitor; the flags and handlers are reset afterwards, leaving the detach
        /// flag true for the next close.
        /// </summary>
        private void FullscreenWindow_Closed(object sender, EventArgs e)
        {
            if(_ShouldDetachCanvasOnCloseFullScreen)
            {
                this.DetachCanvas();
            }
            _ShouldShowFullScreen = false;
            _ShouldDetachCanvasOnCloseFullScreen = true;
            FullscreenActive = false;
            _FullscreenWindow.Closed -= FullscreenWindow_Closed;
            _FullscreenWindow.Loaded -= FullscreenWindow_Loaded;
            _FullscreenWindow = null;
        }

        /// <summary>
        /// Lets the typed zoom-level command share the parameterless interop check.
        /// </summary>
        private bool CanZoomCanvas(double zoomLevel)
        {
            return CanZoomCanvas();
        }

        private void SetCanvasZoomLevel(double zoomAmount)
        {
            _editorInteropManager.CanvasSetZoomLevel(zoomAmount);
        }

        /// <summary>
        /// The command parameter is the zoom level passed straight to the interop. Each command
        /// here is created on first read and then reused.
        /// </summary>
        public ICommand SetCanvasZoomLevelCommand => _setCanvasZoomLevelCommand ?? (_setCanvasZoomLevelCommand = new RelayCommand<double>(SetCanvasZoomLevel, CanZoomCanvas));

        private void CanvasZoomIn()
        {
            _editorInteropManager.CanvasZoomIn();
        }

        public ICommand CanvasZoomInCommand => _canvasZoomInCommand ?? (_canvasZoomInCommand = new RelayCommand(CanvasZoomIn, CanZoomCanvas));

        private void CanvasZoomOut()
        {
            _editorInteropManager.CanvasZoomOut();
        }

        public ICommand CanvasZoomOutCommand => _canvasZoomOutCommand ?? (_canvasZoomOutCommand = new RelayCommand(CanvasZoomOut, CanZoomCanvas));

        private void CanvasZoomToFit()
        {
            _editorInteropManager.CanvasZoomToFit();
        }

        public ICommand CanvasZoomToFitCommand => _canvasZoomToFitCommand ?? (_canvasZoomToFitCommand = new RelayCommand(CanvasZoomToFit, CanZoomCanvas));

        /// <summary>
        /// A true argument means the canvas is already out of the main window, so it is attached;
        /// false detaches it.
        /// </summary>
        private void DetachOrAttachCanvas(bool undockedCanvasWindowActive)
        {
            if (undockedCanvasWindowActive)
            {
                this.AttachCanvasAndCloseWindow();
            }
            else
            {
                this.DetachCanvas();
            }
        }

        public ICommand CanvasCommand => _CanvasCommand ?? (_CanvasCommand = new RelayCommand<bool>(DetachOrAttachCanvas, unused => true));

        /// <summary>
        /// Leaving full screen always goes back to the undocked window because the flag is forced
        /// true; entering needs an open undocked window.
        /// </summary>
        private void ToggleFullscreen()
        {
            if (FullscreenActive)
            {
                _ShouldDetachCanvasOnCloseFullScreen = true;
                this.CloseFullscreen();
            }
            else
            {
                this.ExpandFullscreen();
            }
        }

        public ICommand FullscreenCommand => _FullscreenCommand ?? (_FullscreenCommand = new RelayCommand( ToggleFullscreen, () => true ));

        /// <summary>
        /// The explicit and the finalizer path do the same thing: remove the zoom handler.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_editorInteropManager != null)
            {
                _editorInteropManager.CanvasZoomUpdated -= CanvasZoomUpdateHandler;
            }
        }
    }
}
