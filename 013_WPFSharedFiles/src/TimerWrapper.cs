/*
 * Puts a DispatcherTimer behind ITimerWrapper and forwards its Tick with the wrapper as sender;
 * the factory builds a new wrapper on every call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace WPFSharedFiles
{
    /// <summary>
    /// DispatcherTimer behind ITimerWrapper; Tick is raised on the creating thread's dispatcher.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TimerWrapper : ITimerWrapper
    {
        private readonly DispatcherTimer _timer;

        /// <summary>
        /// Defaults to Background priority, so ticks wait behind input and rendering work queued on
        /// the same dispatcher.
        /// </summary>
        public TimerWrapper(TimeSpan interval)
            : this(interval, DispatcherPriority.Background)
        {
        }

        public TimerWrapper(TimeSpan interval, DispatcherPriority priority)
        {
            _timer = new DispatcherTimer(priority) { Interval = interval };
            // Re-raises the event with this wrapper as sender, so handlers never see the
            // DispatcherTimer itself.
            _timer.Tick += (sender, e) => Tick?.Invoke(this, e);
        }

        public event EventHandler Tick;

        public TimeSpan Interval
        {
            get => _timer.Interval;
            set => _timer.Interval = value;
        }

        public bool IsEnabled => _timer.IsEnabled;

        public void StartTimer() => _timer.Start();

        public void StopTimer() => _timer.Stop();
    }

    [ExcludeFromCodeCoverage]
    public class TimerWrapperFactory : ITimerWrapperFactory
    {
        public ITimerWrapper Create(TimeSpan interval) => new TimerWrapper(interval);

        /// <summary>
        /// Here priority comes first, while the TimerWrapper constructor takes the interval first.
        /// </summary>
        public ITimerWrapper Create(DispatcherPriority priority, TimeSpan interval) => new TimerWrapper(interval, priority);
    }
}
