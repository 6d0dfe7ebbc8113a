using System.Windows;

namespace ObsaDex.Win32
{
    /// <summary>
    /// The bounds of the virtual screen, the rectangle that holds every monitor, in points.
    /// </summary>
    public static class VirtualScreen
    {
        public static double Left => SystemParameters.VirtualScreenLeft;

        public static double Top => SystemParameters.VirtualScreenTop;

        public static double Width => SystemParameters.VirtualScreenWidth;

        public static double Height => SystemParameters.VirtualScreenHeight;
    }
}
