using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using ObsaDex.Win32;

namespace Selection.UI;

/// <summary>
/// Provides the visual user interface for the existing screen capture selection functionality.
/// </summary>
public partial class SelectionWindow : ISelectionWindow
{
    /// <summary>
    /// Guards the one-time capture timing report so later layout passes cannot report again.
    /// </summary>
    private bool _captureWindowShown;

    /// <summary>
    /// Determines whether the screen should be gray scale'd.
    /// </summary>
    /// <value><c>true</c> [should gray scale bitmap]; otherwise, <c>false</c>.</value>
    public bool ShouldGrayscaleBitmap { get; private set; } = true;

    /// <summary>
    /// Creates a dispatcher timer.
    /// </summary>
    public IDispatcherTimer CreateDispatcherTimer()
    {
        // Each call returns a new, stopped timer that ticks on the window's dispatcher thread.
        return new DispatcherTimerWrapper();
    }

    /// <summary>
    /// Initializes the selection window.
    /// </summary>
    public void Initialize()
    {
        // Must run before the window is shown so the named elements exist when the data context
        // binds.
        InitializeComponent();
        // Layout events are hooked only after Loaded, so the timing report reflects a window that
        // is actually on screen.
        Loaded += SelectionWindow_Loaded;
    }

    /// <summary>
    /// Grayscales the bitmap.
    /// </summary>
    /// <param name="bitmapSource">The bitmap source.</param>
    public object GrayscaleBitmap(object bitmapSource)
    {
        // A null input yields null rather than throwing, so callers can pass an absent capture
        // straight through.
        if (bitmapSource == null)
        {
            return null;
        }

        // Converts to 8 bits per pixel with a 256-entry gray palette; the alpha threshold of 1.0
        // is required by the constructor but has no effect on this opaque format.
        var grayBitmapSource = new FormatConvertedBitmap(
            (BitmapSource)bitmapSource,
            PixelFormats.Gray8,
            BitmapPalettes.Gray256,
            1.0);

        return grayBitmapSource;
    }

    private void SelectionWindow_Loaded(object sender, RoutedEventArgs e)
    {
        // Layout can update many times, so the handler below reports only the first update.
        LayoutUpdated += SelectionWindow_LayoutUpdated;
    }

    private void SelectionWindow_LayoutUpdated(object sender, EventArgs e)
    {
        // Protects against a queued layout event that arrives after the handler has already
        // unsubscribed.
        if (_captureWindowShown)
        {
            return;
        }

        // The flag is set and the handler removed before reporting, so reentrant layout during the
        // report cannot fire it twice.
        _captureWindowShown = true;
        LayoutUpdated -= SelectionWindow_LayoutUpdated;
        CaptureTiming.FireCaptureWindowShown();
    }

    /// <summary>
    /// Converts a rectangle from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="rectScreen">Rectangle in screen coords.</param>
    /// <returns>Rectangle in window coords.</returns>
    public Rect ScreenToWindow(Rect rectScreen)
    {
        // get in device pixels
        Rect rc = rectScreen;

        // convert to use points as coords
        rc = ScaleUI.ConvertPixelsToPoints(rc);

        // convert to use window's upper left as origin (0, 0)
        rc.Offset(-VirtualScreen.Left, -VirtualScreen.Top);

        return rc;
    }

    /// <summary>
    /// Converts a point from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="ptScreen">Point in screen coords.</param>
    /// <returns>Point in window coords.</returns>
    public Point ScreenToWindow(Point ptScreen)
    {
        // get in device pixels
        Point pt = ptScreen;

        // convert to use points as coords
        ScaleUI.ConvertPixelsToPoints(ref pt);

        // convert to use window's upper left as origin (0, 0)
        pt.Offset(-VirtualScreen.Left, -VirtualScreen.Top);

        return pt;
    }

    /// <summary>
    /// Converts a size from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="ptScreen">Point in screen coords.</param>
    /// <returns>Point in window coords.</returns>
    public Size ScreenToWindow(Size ptScreen)
    {
        // A size has no origin, so only the scale conversion applies and there is no virtual
        // screen offset.
        var pt = new Point(ptScreen.Width, ptScreen.Height);

        ScaleUI.ConvertPixelsToPoints(ref pt);

        return new Size(pt.X, pt.Y);
    }

    /// <summary>
    /// Converts a rectangle from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="rectWindow">Rectangle in window coords.</param>
    /// <returns>Rectangle in screen coords.</returns>
    public Rect WindowToScreen(Rect rectWindow)
    {
        // create a working copy
        Rect rc = rectWindow;

        // convert to use window's screen coord as origin (0, 0)
        rc.Offset(VirtualScreen.Left, VirtualScreen.Top);

        // convert to device pixels
        ScaleUI.ConvertPointsToPixels(ref rc);

        return rc;
    }

    /// <summary>
    /// Converts a point from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="ptWindow">Point in window coords.</param>
    /// <returns>Point in screen coords.</returns>
    public Point WindowToScreen(Point ptWindow)
    {
        // create a working copy
        Point pt = ptWindow;

        // convert to use window's screen coord as origin (0, 0)
        pt.Offset(VirtualScreen.Left, VirtualScreen.Top);

        // convert to device pixels
        pt = ScaleUI.ConvertPointsToPixels(pt);

        return pt;
    }

    /// <summary>
    /// Converts a size from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="sizeWindow">Size in window coords.</param>
    /// <returns>Point in screen coords.</returns>
    public Size WindowToScreen(Size sizeWindow)
    {
        // No offset is applied; at 150 percent scaling, for example, 100 by 50 points become 150
        // by 75 pixels.
        var pt = new Point(sizeWindow.Width, sizeWindow.Height);

        pt = ScaleUI.ConvertPointsToPixels(pt);

        return new Size(pt.X, pt.Y);
    }

    void ISelectionWindow.Show()
    {
        Show();
    }

    object ISelectionWindow.DataContext
    {
        get => DataContext;
        set => DataContext = value;
    }

    void ISelectionWindow.Close()
    {
        Close();
    }

    /// <summary>
    /// Adapts the platform timer to the interface so view models can use a timer without depending
    /// on the platform type.
    /// </summary>
    private sealed class DispatcherTimerWrapper : System.Windows.Threading.DispatcherTimer, IDispatcherTimer
    {
        event EventHandler IDispatcherTimer.Tick
        {
            add => Tick += value;
            remove => Tick -= value;
        }

        TimeSpan IDispatcherTimer.Interval
        {
            get => Interval;
            set => Interval = value;
        }

        void IDispatcherTimer.Start()
        {
            Start();
        }

        void IDispatcherTimer.Stop()
        {
            Stop();
        }
    }
}
