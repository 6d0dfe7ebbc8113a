/*
 * Imports DwmSetWindowAttribute. The value is passed by pointer with its size in bytes, so a
 * four-byte int attribute passes 4.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.Win32Interop
{
    internal static class DwmApi
    {
        [DllImport("dwmapi.dll")]
        public static extern void DwmSetWindowAttribute(IntPtr hwnd,
                                                        DWMWINDOWATTRIBUTE attr,
                                                        IntPtr attrValue,
                                                        uint attrSize);
    }
}
