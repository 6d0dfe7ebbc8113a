using System.Runtime.InteropServices;
using System.Text;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Declarations of the kernel32.dll path functions the product calls.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// Writes the long form of <paramref name="lpszShortPath"/>; returns its length, zero when it fails,
        /// or the size needed when the buffer is too small.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint GetLongPathName(string lpszShortPath, StringBuilder lpszLongPath, uint cchBuffer);
    }
}
