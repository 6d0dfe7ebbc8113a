using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.Utilities
{
    /// <summary>
    /// Desktop Window Manager settings for windows that draw their own chrome.
    /// </summary>
    public static class DwmHelper
    {
        private const int DwmwaNcRenderingPolicy = 2;
        private const int DwmncrpEnabled = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct Margins
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);

        [DllImport("dwmapi.dll")]
        private static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref Margins margins);

        /// <summary>
        /// Lets the Desktop Window Manager render the non-client area of <paramref name="window"/>,
        /// so a borderless window still gets the system frame shadow. Applied once the window handle
        /// exists; failures (for example with composition off) leave the window as it is.
        /// </summary>
        public static void EnableDwmManagementOfWindow(Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            IntPtr handle = new WindowInteropHelper(window).Handle;
            if (handle != IntPtr.Zero)
            {
                Enable(handle);
                return;
            }

            window.SourceInitialized += OnSourceInitialized;
        }

        private static void OnSourceInitialized(object sender, EventArgs e)
        {
            var window = (Window)sender;
            window.SourceInitialized -= OnSourceInitialized;
            Enable(new WindowInteropHelper(window).Handle);
        }

        private static void Enable(IntPtr handle)
        {
            int policy = DwmncrpEnabled;
            DwmSetWindowAttribute(handle, DwmwaNcRenderingPolicy, ref policy, sizeof(int));

            // A one pixel frame inside the client area is what makes the shadow appear.
            var margins = new Margins { Left = 1, Right = 1, Top = 1, Bottom = 1 };
            DwmExtendFrameIntoClientArea(handle, ref margins);
        }
    }
}
