/*
 * Identifies the media that was double-clicked on the canvas by its id.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class DoubleClickOnCanvasMediaEventArgs : EventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
