/*
 * Event arguments carrying a pointer-sized coordinate value fixed at construction, plus a settable
 * Handled flag.
 */
using System;

namespace WPFCommonFiles;

public class NonClientHitTestArgs : EventArgs
{
    public IntPtr Coordinate { get; }
    public bool Handled { get; set; }

    public NonClientHitTestArgs(IntPtr coordinate)
    {
        Coordinate = coordinate;
    }
}
