using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Win32Interop;

namespace CamtasiaRecorder
{
    /// <summary>
    /// Window helpers over the desktop window manager.
    /// </summary>
    internal static class WindowExtensions
    {
        /// <summary>
        /// Turns the minimize and restore animations of the window on or off.
        /// </summary>
        public static void SetIsAnimationEnabled(Window window, bool isEnabled)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var transitionsDisabled = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                Marshal.WriteInt32(transitionsDisabled, isEnabled ? 0 : 1);
                DwmApi.DwmSetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.TransitionsForceDisabled, transitionsDisabled, sizeof(int));
            }
            finally
            {
                Marshal.FreeHGlobal(transitionsDisabled);
            }
        }
    }
}
