/*
 * Event arguments passing a time value and a playing flag to handlers.
 */
using System;

namespace WPFCommonFiles;

public class FadeControllerPlayHeadEventArgs : EventArgs
{
    public long Time { get; set; }
    public bool IsPlaying { get; set; }
}
