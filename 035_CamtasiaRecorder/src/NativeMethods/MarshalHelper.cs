using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods
{
    /// <summary>
    /// Marshals strings for native calls by hand.
    /// </summary>
    internal static class MarshalHelper
    {
        /// <summary>
        /// Copies the string as null-terminated UTF-8 into CoTaskMem; the caller frees it with
        /// Marshal.FreeCoTaskMem.
        /// </summary>
        public static IntPtr StringToUtf8(string value)
        {
            return Marshal.StringToCoTaskMemUTF8(value);
        }
    }
}
