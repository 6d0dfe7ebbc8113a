using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CSMediaLib
{
    // Private structure for use in the Dll
    [StructLayout(LayoutKind.Sequential)]
    struct CSObject
    {
        /// <summary>
        /// Sequential layout keeps this single 8-byte field matching the native handle size.
        /// </summary>
        long vv;
    }
}
