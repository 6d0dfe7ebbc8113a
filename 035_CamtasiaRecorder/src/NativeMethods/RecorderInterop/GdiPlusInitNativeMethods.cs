using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Starts/stops the process-wide GDI+ runtime (gdiplus.dll) that the SDK relies on.
    /// </summary>
    internal static class GdiPlusInitNativeMethods
    {
        /// <summary>
        /// Field order and sizes must match the native GdiplusStartupInput; the Bool fields marshal
        /// as four-byte BOOLs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct GdiplusStartupInput
        {
            public uint GdiplusVersion;
            public nint DebugEventCallback;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SuppressBackgroundThread;
            [MarshalAs(UnmanagedType.Bool)]
            public bool SuppressExternalCodecs;
        }

        [DllImport("gdiplus.dll")]
        private static extern int GdiplusStartup(out nint token, ref GdiplusStartupInput input, nint output);

        [DllImport("gdiplus.dll")]
        private static extern void GdiplusShutdown(nint token);

        /// <summary>
        /// Initializes GDI+ (GdiplusVersion 1) and returns its token. Keep the token for shutdown.
        /// </summary>
        internal static nint Startup()
        {
            // Version must be 1; the other fields stay zero, so no debug callback is set and GDI+
            // runs its own background thread.
            var input = new GdiplusStartupInput { GdiplusVersion = 1 };
            // The output pointer may be null only because SuppressBackgroundThread is false.
            GdiplusStartup(out nint token, ref input, nint.Zero);
            return token;
        }

        internal static void Shutdown(nint token)
        {
            // A zero token means startup handed back nothing to release.
            if (token != nint.Zero)
            {
                GdiplusShutdown(token);
            }
        }
    }
}
