/*
 * Contract for creating a close notifier bound to one window handle.
 */
using System;

namespace CamtasiaRecorder
{
    public interface IWindowCloseNotifierFactory
    {
        IWindowCloseNotifier Create(IntPtr hwnd);
    }
}
