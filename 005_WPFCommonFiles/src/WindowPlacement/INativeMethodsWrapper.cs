/*
 * Interface with the same three window calls as NativeMethods, so callers can depend on an
 * abstraction instead of the static P/Invoke class.
 */
using System;

namespace WPFCommonFiles.WindowPlacement
{
    public interface INativeMethodsWrapper
    {
        bool SetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT windowPlacement);
        bool GetWindowPlacement(IntPtr hwnd, out WINDOWPLACEMENT windowPlacement);
        bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);
    }
}
