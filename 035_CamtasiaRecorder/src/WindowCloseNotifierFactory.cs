/*
 * Each call builds a new WindowCloseNotifier for the given handle; the factory keeps no state.
 */
using System;

namespace CamtasiaRecorder
{
    public class WindowCloseNotifierFactory : IWindowCloseNotifierFactory
    {
        public IWindowCloseNotifier Create(IntPtr hwnd)
        {
            return new WindowCloseNotifier(hwnd);
        }
    }
}
