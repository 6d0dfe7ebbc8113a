using System;

namespace WPFCommonFiles.Canvas
{
    /// <summary>
    /// The engine's gate for the canvas: the native canvas window hosted in the editor, its size and
    /// its zoom.
    /// </summary>
    public interface ICanvasGate
    {
        /// <summary>
        /// Raised when the zoom level or the fit setting of the canvas changed.
        /// </summary>
        event EventHandler<CanvasZoomEventArgs> CanvasZoomUpdated;

        /// <summary>
        /// Creates the native canvas inside the host window.
        /// </summary>
        void CreateCanvasObject(IntPtr hwndHost, int width, int height);

        /// <summary>
        /// Handle of the native canvas; meaningful only after CreateCanvasObject.
        /// </summary>
        IntPtr GetCanvasObject();

        void ResizeCanvasObject(int newWidth, int newHeight);

        bool CanZoomCanvas();

        /// <summary>
        /// Sets the zoom as a scale factor, 1 being 100%.
        /// </summary>
        void CanvasSetZoomLevel(double zoomLevel);

        void ZoomIn();

        void ZoomOut();

        void ZoomToFill();

        void CenterCanvas();

        void ToggleCanvasFit(bool alwaysFitCanvasToWindow);
    }
}
