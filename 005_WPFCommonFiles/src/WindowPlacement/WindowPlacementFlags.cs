/*
 * Bit values for the WINDOWPLACEMENT flags field, combined with bitwise OR.
 */
using System;

namespace WPFCommonFiles.WindowPlacement
{
    [Flags]
    public enum WindowPlacementFlags
    {
        WPF_SETMINPOSITION = 0x1,
        WPF_RESTORETOMAXIMIZED = 0x2,
        WPF_ASYNCWINDOWPLACEMENT = 0x4,
    }
}
