using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WPFSharedFiles
{
    /// <summary>
    /// Hosts a native child window in a WPF layout. The host window (hwndHost) exists from
    /// construction, so the engine can create its canvas in it before the host is shown; the
    /// engine's window (HwndControl) is then kept filling the host as the host is resized.
    /// </summary>
    public class Win32WndHost : HwndHost
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        private static readonly IntPtr HWND_MESSAGE = new IntPtr(-3);

        public IntPtr hwndHost;

        private readonly int _width;
        private readonly int _height;

        public Win32WndHost(double width, double height)
        {
            _width = (int)Math.Ceiling(width);
            _height = (int)Math.Ceiling(height);
            // Made under the message-only parent until WPF gives the host its real parent.
            hwndHost = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_CLIPCHILDREN | WS_CLIPSIBLINGS,
                0, 0, _width, _height, HWND_MESSAGE, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The engine's window shown in the host.
        /// </summary>
        public IntPtr HwndControl { get; set; }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            SetParent(hwndHost, hwndParent.Handle);
            SetWindowLong(hwndHost, -16, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN | WS_CLIPSIBLINGS);
            return new HandleRef(this, hwndHost);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow(hwnd.Handle);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(Math.Min(_width, constraint.Width), Math.Min(_height, constraint.Height));
        }

        protected override void OnWindowPositionChanged(Rect rcBoundingBox)
        {
            base.OnWindowPositionChanged(rcBoundingBox);
            if (HwndControl != IntPtr.Zero)
            {
                MoveWindow(HwndControl, 0, 0, (int)rcBoundingBox.Width, (int)rcBoundingBox.Height, true);
            }
        }

        [DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
            int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr newParent);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        [DllImport("user32.dll")]
        private static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);
    }
}
