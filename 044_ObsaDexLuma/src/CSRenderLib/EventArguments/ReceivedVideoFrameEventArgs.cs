/*
 * Carries one decoded preview frame as a GDI+ bitmap and its native timestamp.
 */
using System.Drawing;

namespace ObsaDex.Luma.CSRenderLib.EventArguments;

public class ReceivedVideoFrameEventArgs : EventArgs
{
    public System.Drawing.Bitmap? VideoFrame { get; set; }

    public long Time { get; set; }
}
