/*
 * Carries the canvas zoom level together with whether the canvas is fit.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CanvasZoomEventArgs : EventArgs
    {
        public double CanvasZoomLevel { get; set; }
        public bool CanvasFit { get; set; }
    }
}
