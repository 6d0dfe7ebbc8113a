/*
 * Declares a window resize event and calls to start and stop its notifier.
 */
using System;

namespace CamtasiaRecorder
{
    public interface IWindowResizeNotifier
    {
        event EventHandler WindowResized;
        void StartNotifier();
        void StopNotifier();
    }
}
