/*
 * Shows a draggable preview window bound to a CameraViewModel. It is placed below its owner
 * window, or above it when there is no room, and it closes with the owner. However it closes,
 * IsShowingLargeWebcamPreview is set to false.
 */
namespace CamtasiaRecorder.Camera
{
    using System;
    using System.Windows;

    /// <summary>
    /// A webcam preview window that is placed next to its owner window and closes with it.
    /// </summary>
    public partial class WebcamPreviewWindow
    {
        public WebcamPreviewWindow(CameraViewModel cameraVM, Window owner)
        {
            InitializeComponent();

            DataContext = cameraVM;

            MouseDown += WebcamPreviewWindow_MouseDown;

            // Closing the owner closes this window too, which then runs PreviewWindow_Closed.
            owner.Closed += Owner_Closed;
            Closed += PreviewWindow_Closed;

            SetWindowPosition(owner);
        }

        private void WebcamPreviewWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Owner_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void PreviewWindow_Closed(object sender, EventArgs e)
        {
            (DataContext as CameraViewModel).IsShowingLargeWebcamPreview = false;
        }

        private void SetWindowPosition(Window owner)
        {
            var currentScreenCenterPoint = new Point(0, 0);
            var dpiFromPoint = MonitorAware.Models.DpiChecker.GetDpiFromPoint(currentScreenCenterPoint);

            var linkWindowDpi = System.Windows.Media.VisualTreeHelper.GetDpi(owner);
            // Scales owner coordinates by the owner's DPI relative to the DPI at point (0,0); an
            // owner at 1.5 scale with 96 DPI there gives 1.5.
            var modifier = linkWindowDpi.DpiScaleX / (dpiFromPoint.X / 96);

            var screen = WPFSharedFiles.DpiAware.ScreenInfoHelper.ScreenFromWindow(owner);

            // Example: Top 100, Height 400, preview Height 300 and scale 1.25 give 1000, which is
            // below a screen Bottom of 1080, so Top becomes 500.
            var displayBelow = (owner.Top + owner.Height + this.Height) * linkWindowDpi.DpiScaleY < screen.Bottom;

            Top = displayBelow ? owner.Top + owner.Height : owner.Top - this.Height;
            Top *= modifier;

            Left = (owner.Left + 150) * modifier;
        }
    }
}
