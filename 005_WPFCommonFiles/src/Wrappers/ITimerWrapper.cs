/*
 * Timer abstraction in which StartTimer and StopTimer control when Tick fires.
 */
using System;

namespace WPFCommonFiles.Wrappers
{
    public interface ITimerWrapper
    {
        event EventHandler Tick;
        void StartTimer();
        void StopTimer();
    }
}
