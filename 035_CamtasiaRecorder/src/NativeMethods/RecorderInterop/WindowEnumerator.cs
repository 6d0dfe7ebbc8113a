/*
 * Builds the managed window list from the native enumeration. The list is filled completely before
 * it is returned, and each native record pointer is wrapped in a safe handle that destroys the
 * native object on release.
 */
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using System.Collections.Generic;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal sealed class WindowEnumerator : IWindowEnumerator
    {
        public IEnumerable<WindowInformation> EnumerateWindows()
        {
            var windows = new List<WindowInformation>();

            foreach (var win in WindowEnumerationNativeMethods.GetWindows())
            {
                // Each record gets its own owning handle, so disposing the WindowInformation frees
                // exactly that native object.
                var nativeHandle = new WindowInformationSafeHandle(win.NativeHandle);
                windows.Add(
                        new WindowInformation(
                                nativeHandle,
                                win.Title,
                                win.ProcessPath,
                                win.WindowHandle));
            }

            return windows;
        }
    }
}
