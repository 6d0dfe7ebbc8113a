using System;

namespace ObsaDex.Win32
{
    /// <summary>
    /// The SWP_ flags of <see cref="User32.SetWindowPos"/>.
    /// </summary>
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOACTIVATE = 0x0010
    }
}
