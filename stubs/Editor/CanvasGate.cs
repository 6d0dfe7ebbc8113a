// Stand-in for the native engine's canvas gate: it draws no canvas; it keeps the zoom level and the
// fit setting it is told and reports each change as the engine does.
using System;
using WPFCommonFiles;
using WPFCommonFiles.Canvas;

namespace Editor
{
    /// <summary>
    /// Zoom steps by 0.25, and zooming out stops at 0.25; zoom calls clear the fit setting, and
    /// every zoom or fit call raises CanvasZoomUpdated with both values, even when nothing changed.
    /// </summary>
    public class CanvasGate : ICanvasGate
    {
        private const double ZoomStep = 0.25;

        public event EventHandler<CanvasZoomEventArgs> CanvasZoomUpdated;

        public double ZoomLevel { get; private set; } = 1.0;

        public bool CanvasFit { get; private set; }

        public IntPtr HostWindow { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public void CreateCanvasObject(IntPtr hwndHost, int width, int height)
        {
            HostWindow = hwndHost;
            ResizeCanvasObject(width, height);
        }

        public IntPtr GetCanvasObject() => HostWindow;

        public void ResizeCanvasObject(int newWidth, int newHeight)
        {
            Width = newWidth;
            Height = newHeight;
        }

        public bool CanZoomCanvas() => true;

        public void CanvasSetZoomLevel(double zoomLevel) => SetZoom(zoomLevel, false);

        public void ZoomIn() => SetZoom(ZoomLevel + ZoomStep, false);

        public void ZoomOut() => SetZoom(Math.Max(ZoomStep, ZoomLevel - ZoomStep), false);

        public void ZoomToFill() => SetZoom(ZoomLevel, true);

        public void CenterCanvas()
        {
        }

        public void ToggleCanvasFit(bool alwaysFitCanvasToWindow) => SetZoom(ZoomLevel, alwaysFitCanvasToWindow);

        private void SetZoom(double zoomLevel, bool canvasFit)
        {
            ZoomLevel = zoomLevel;
            CanvasFit = canvasFit;
            CanvasZoomUpdated?.Invoke(this, new CanvasZoomEventArgs { CanvasZoomLevel = ZoomLevel, CanvasFit = CanvasFit });
        }
    }
}
