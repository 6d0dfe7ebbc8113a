/*
 * Event arguments carrying a read-only flag, set at construction, telling whether the end frame
 * changed.
 */
using System;

namespace WPFCommonFiles;

public class ViewportInfoChangedEventArgs : EventArgs
{
    public ViewportInfoChangedEventArgs(bool endFrameChanged)
    {
        EndFrameChanged = endFrameChanged;
    }

    public bool EndFrameChanged { get; }
}
