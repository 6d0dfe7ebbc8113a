/*
 * Event arguments with a settable flag saying whether a thumbnail should fade.
 */
using System;

namespace WPFCommonFiles;

public class ShouldFadeMediaThumbnailEventArgs : EventArgs
{
    public bool ShouldFadeThumbnail { get; set; }
}
