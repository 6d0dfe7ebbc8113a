using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
    /// <summary>
    /// A Win32 point in device pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }
}
