/*
 * Forwards window-placement and move calls to the static NativeMethods functions, so callers can
 * depend on INativeMethodsWrapper instead; every result and every out or ref value passes through
 * unchanged.
 */
using System;

namespace WPFCommonFiles.WindowPlacement
{
    public class NativeMethodsWrapper : INativeMethodsWrapper
    {
        public bool GetWindowPlacement(IntPtr hwnd, out WINDOWPLACEMENT windowPlacement) => NativeMethods.GetWindowPlacement(hwnd, out windowPlacement);

        public bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint) => NativeMethods.MoveWindow(hwnd, x, y, width, height, repaint);

        public bool SetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT windowPlacement) => NativeMethods.SetWindowPlacement(hwnd, ref windowPlacement);
    }
}
