using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
    /// <summary>
    /// A Win32 rectangle in device pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width => Right - Left;
        public int Height => Bottom - Top;
    }
}
