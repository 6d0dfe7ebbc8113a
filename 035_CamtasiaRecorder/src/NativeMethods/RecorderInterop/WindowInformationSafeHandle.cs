using WPFRecorderInteropTypes;
using Microsoft.Win32.SafeHandles;
using System;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Wrapper for CPP object pointer to window information.
    /// </summary>
    internal sealed class WindowInformationSafeHandle : SafeHandleZeroOrMinusOneIsInvalid, INativeHandle
    {
        /// <summary>
        /// Passing true gives this wrapper ownership, so ReleaseHandle runs exactly once on dispose
        /// or finalization. Zero and -1 count as invalid and are never released.
        /// </summary>
        public WindowInformationSafeHandle(IntPtr nativeHandle) : base(true)
        {
            SetHandle(nativeHandle);
        }

        public IntPtr Handle => handle;

        protected override bool ReleaseHandle()
        {
            // Delete the C Object
            WindowEnumerationNativeMethods.WindowInformation_Destroy(handle);
            // Returning true reports a successful release whatever the native call did.
            return true;
        }
    }
}
