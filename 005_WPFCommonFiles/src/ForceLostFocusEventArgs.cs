/*
 * Carries a native window handle, as an IntPtr, along with the event.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
    public class ForceLostFocusEventArgs : EventArgs
    {
        public IntPtr Hwnd { get; set; }
    }
}
