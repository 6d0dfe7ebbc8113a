using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using ObsaDex.Win32;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for RecordingRegionIndicator.xaml
    /// </summary>
    public partial class RecordingRegionIndicator
    {
        /// <summary>
        /// Kept in DIPs; converted to physical pixels per monitor DPI when the window is placed.
        /// </summary>
        private const double _borderThickness = 3; // DIPs

        /// <summary>
        /// Gets or sets the rectangle of the recording in physical pixels relative to the desktop.
        /// (Not WPF's 1/96 of an inch device-independent coordinates).
        /// </summary>
        public Rectangle RecordingRectangle { get; set; }

        public RecordingRegionIndicator()
        {
            InitializeComponent();
            RecordingRegionBorder.BorderThickness = new Thickness(_borderThickness);
        }

        private void Window_SourceInitialized(object sender, System.EventArgs e)
        {
            // This gets called after Show(), and when the system resolution is changed.

            // Window should initially be at desktop origin and 1x1 pixel.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;

            // We don't know the DPI until the WPF window is created, so we have to resize it afterwards.
            User32.MoveWindow(hWnd,
                              RecordingRectangle.Left,
                              RecordingRectangle.Top,
                              RecordingRectangle.Width,
                              RecordingRectangle.Height,
                              repaint: true);

            // DPI is only valid after the first move puts the window on the target monitor, which
            // is why the window is moved twice.
            DpiScale dpiInfo = VisualTreeHelper.GetDpi(this);
            // Grows the physical-pixel recording rectangle outward by the border thickness scaled
            // to this DPI, so the frame sits outside the captured area.
            Rectangle borderRectanglePx = RecordingRegionIndicatorSizer.InflateAroundRectangle(RecordingRectangle,
                                                                                               dpiInfo,
                                                                                               _borderThickness);
            // The second move places the window over the grown rectangle, keeping the border out
            // of the recording.
            User32.MoveWindow(hWnd,
                              borderRectanglePx.Left,
                              borderRectanglePx.Top,
                              borderRectanglePx.Width,
                              borderRectanglePx.Height,
                              repaint: true);

            Debug.WriteLine("RecordingRegionIndicator::Window_SourceInitialized");
        }
    }
}
