/*
 * Shows the recording's elapsed time by polling the recorder every half second through a timer
 * created at DataBind priority. Each tick turns the recorder's millisecond count into whole
 * seconds, and the Duration setter also notifies the formatted DurationDisplay string. StartTimer
 * resets the value to zero before starting the timer, and StopTimer resets it to zero after
 * stopping it.
 */
using System;
using System.Windows.Threading;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using Prism.Mvvm;
using WPFSharedFiles;

namespace CamtasiaRecorder.RecordingUI
{
    public class DurationDisplayViewModel : BindableBase
    {
        private const string _stringFormat = "g";
        private readonly IRecorder _recorder;
        private readonly ITimerWrapper _timer;
        private readonly TimeSpan _updateInterval = TimeSpan.FromSeconds(0.5);
        private TimeSpan _duration;

        public DurationDisplayViewModel(IRecorder recorder, ITimerWrapperFactory timerWrapperFactory)
        {
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            if (timerWrapperFactory is null)
            {
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            }

            _timer = timerWrapperFactory.Create(DispatcherPriority.DataBind, _updateInterval);
            _timer.Tick += TimerTick;
        }

        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                SetProperty(ref _duration, value);
                // SetProperty notifies only Duration, so the computed DurationDisplay needs its
                // own notification. That notification is raised even when the value did not
                // change.
                RaisePropertyChanged(nameof(DurationDisplay));
            }
        }

        public string DurationDisplay => Duration.ToString(_stringFormat);

        public void StartTimer()
        {
            Duration = TimeSpan.Zero;
            _timer.StartTimer();
        }

        public void StopTimer()
        {
            _timer.StopTimer();
            Duration = TimeSpan.Zero;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            int durationMS = _recorder.DurationMS();
            // Integer division drops the partial second, so 2999 ms becomes 2 and shows as
            // "0:00:02" in the "g" format.
            Duration = TimeSpan.FromSeconds((long)(durationMS / 1000));
        }
    }
}
