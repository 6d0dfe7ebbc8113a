/*
 * Factory and wrapper interfaces for a timer that raises Tick at a set interval and can be given a
 * DispatcherPriority.
 */
using System;
using System.Windows.Threading;

namespace WPFSharedFiles
{
    public interface ITimerWrapperFactory
    {
        ITimerWrapper Create(TimeSpan interval);
        ITimerWrapper Create(DispatcherPriority priority, TimeSpan interval);
    }

    public interface ITimerWrapper
    {
        event EventHandler Tick;
        void StartTimer();
        void StopTimer();
        TimeSpan Interval { get; set; }
        bool IsEnabled { get; }
    }
}
