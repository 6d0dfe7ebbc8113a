/*
 * Runs a visible countdown for a WPF view to bind to. Invoking StartCountDownCommand starts a
 * half-second delay timer. Its first tick stops that timer, switches to a one-second timer and
 * makes the count visible. Each one-second tick lowers Count, and at zero the second timer stops
 * and CountDownCompletedEvent is published through the event aggregator. Each tick handler is
 * attached just before its timer starts and detached when that timer stops.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CamtasiaRecorder.Events;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonViewModel.Command;
using WPFSharedFiles;

namespace CamtasiaRecorder.RecordingUI
{
    public class CountDownViewModel : BindableBase
    {
        #region Fields
        private readonly ITimerWrapper _delayBeforeCountdownTimer;
        private readonly ITimerWrapper _countdownNumberTimer;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Starts at 3, so the completion event follows the third one-second tick after the count
        /// appears.
        /// </summary>
        private int _count = 3;
        private bool _isCountVisible;
        private ICommand _startCountDownCommand;

        #endregion Fields

        #region Constructor
        public CountDownViewModel(ITimerWrapperFactory timerWrapperFactory, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            if (timerWrapperFactory is null)
            {
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            }

            // The half-second delay comes before the first number shows; after that, the interval
            // is one second per number.
            _delayBeforeCountdownTimer = timerWrapperFactory.Create(DispatcherPriority.DataBind, TimeSpan.FromSeconds(0.5));
            _countdownNumberTimer = timerWrapperFactory.Create(DispatcherPriority.DataBind, TimeSpan.FromSeconds(1));
        }
        #endregion Constructor

        #region Properties
        public bool IsCountVisible
        {
            get
            {
                return _isCountVisible;
            }

            set
            {
                SetProperty(ref _isCountVisible, value);
            }
        }

        public int Count
        {
            get
            {
                return _count;
            }

            set
            {
                SetProperty(ref _count, value);
            }
        }

        public ICommand StartCountDownCommand
        {
            get
            {
                return _startCountDownCommand ?? (_startCountDownCommand = new RelayCommand(StartCountDown));
            }
        }
        #endregion Properties

        #region Events and Handlers
        private void TimerBeforeNumber_Tick(object sender, EventArgs e)
        {
            _delayBeforeCountdownTimer.StopTimer();
            // Detaching here makes this handler run once per start, so a later StartCountDown can
            // attach it again without it firing twice.
            _delayBeforeCountdownTimer.Tick -= TimerBeforeNumber_Tick;

            _countdownNumberTimer.Tick += TimerForNumber_Tick;
            _countdownNumberTimer.StartTimer();

            IsCountVisible = true;
        }
        private void TimerForNumber_Tick(object sender, EventArgs e)
        {
            // Trace: 3 -> 2 -> 1 -> 0, so the third tick reaches zero and ends the countdown.
            --Count;

            if (Count == 0)
            {
                _countdownNumberTimer.StopTimer();
                _countdownNumberTimer.Tick -= TimerForNumber_Tick;

                _eventAggregator.GetEvent<CountDownCompletedEvent>().Publish();
            }
        }
        #endregion Events and Handlers

        #region Private Methods
        private void StartCountDown()
        {
            // The handler is attached before the timer starts, so the first tick is handled.
            _delayBeforeCountdownTimer.Tick += TimerBeforeNumber_Tick;
            _delayBeforeCountdownTimer.StartTimer();
        }
        #endregion Private Methods
    }
}
