using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Enumerates top-level windows via the SDK's Win32 enumerator (GoTREC's
    /// WindowEnumeration_* C ABI).
    /// </summary>
    internal static class WindowEnumerationNativeMethods
    {
        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint WindowEnumeration_Create();

        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WindowEnumeration_GetWindowCount(nint enumerationHandle);

        /// <summary>
        /// [Out] copies the entries back into the array after the call; the return value is how
        /// many were filled.
        /// </summary>
        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WindowEnumeration_GetWindows(nint enumerationHandle, [Out] NativeWindowInformation[] windows, int count);

        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void WindowEnumeration_Destroy(nint enumerationHandle);

        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void WindowInformation_Destroy(nint windowInformationHandle);

        /// <summary>
        /// Convenience helper: enumerates all eligible windows on this machine (count-then-fill). The
        /// caller maps each entry to its public model type.
        /// </summary>
        internal static NativeWindowInformation[] GetWindows()
        {
            // Zero means creation failed; an empty array is returned instead of throwing.
            nint enumeration = WindowEnumeration_Create();
            if (enumeration == nint.Zero)
            {
                return Array.Empty<NativeWindowInformation>();
            }

            // finally destroys the enumeration on every path, including the early empty return.
            try
            {
                // A count of 0 or less returns an empty array without a fill call.
                int count = WindowEnumeration_GetWindowCount(enumeration);
                if (count <= 0)
                {
                    return Array.Empty<NativeWindowInformation>();
                }
                var all = new NativeWindowInformation[count];
                // Example: count 12 and filled 10 returns the first 10 entries; a negative fill
                // returns an empty array.
                int filled = WindowEnumeration_GetWindows(enumeration, all, count);
                if (filled == count)
                {
                    return all;
                }
                // The native side may fill fewer than requested. Return only the filled prefix.
                var sized = new NativeWindowInformation[filled < 0 ? 0 : filled];
                Array.Copy(all, sized, sized.Length);
                return sized;
            }
            finally
            {
                WindowEnumeration_Destroy(enumeration);
            }
        }
    }
}
