/*
 * Contract that centers a window, given by its HWND, on the screen under the mouse and returns a
 * bool.
 */
using System;

namespace WPFSharedFiles.DpiAware
{
    public interface IWindowPositioner
    {
        bool CenterWindowOnScreenWithMouse(IntPtr hwnd);
    }
}
