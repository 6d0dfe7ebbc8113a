/*
 * Drives one VU meter bar from an audio measurement view model found in the DataContext. When
 * loaded, it subscribes to the view model's peak and RMS events. Each event is queued onto the
 * application dispatcher at Render priority, where the latest value is read and passed to a fill
 * controller that sizes the peak and RMS rectangles. A peak at or above 0 dB also shows the clip
 * indicator through a separate controller, resizing makes the fill controller recompute heights,
 * and unloading removes the subscriptions.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using WPFCommonControls.CustomShapes;
    using WPFSharedFiles;

    public partial class AudioBar
    {
        public static readonly DependencyProperty ClipIndicatorDurationProperty = DependencyProperty.Register(
        nameof(ClipIndicatorDuration),
        typeof(float),
        typeof(AudioBar),
        new PropertyMetadata(_defaultClipIndicatorDuration));

        /// <summary>
        /// Default clip indicator time in seconds, used both as the dependency property default and
        /// as the clip timer's first interval.
        /// </summary>
        private const float _defaultClipIndicatorDuration = 3.0f;
        /// <summary>
        /// Fill timer interval in seconds, which is about 30 ticks per second.
        /// </summary>
        private const double _updateRate = 0.03333;

        private readonly IAudioBarFillController _audioBarFillController;

        public AudioBar()
        {
            this.InitializeComponent();
            // The clip timer starts at the default duration; ShowClipIndicator changes its
            // interval later if ClipIndicatorDuration differs.
            this.ClipIndicatorVisibilityController = new ClipIndicatorVisibilityController(this.ClipIndicator, new TimerWrapper(TimeSpan.FromSeconds(_defaultClipIndicatorDuration), DispatcherPriority.Render));
            this._audioBarFillController = new AudioBarFillController(this, new TimerWrapper(TimeSpan.FromSeconds(_updateRate), DispatcherPriority.Render));

            // Start with no clip mark and empty bars until the first measurement arrives.
            this.ClipIndicator.Visibility = Visibility.Hidden;
            this.PeakIndicator.Height = 0.0;
            this.RMSIndicator.Height = 0.0;

            this.SizeChanged += this.OnSizedChanged;
            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        public IClipIndicatorVisibilityController ClipIndicatorVisibilityController { get; internal set; }

        public double ClipIndicatorHeight { get; set; } = 10;

        public System.Windows.Controls.Orientation Orientation { get; set; } = System.Windows.Controls.Orientation.Vertical;

        /// <summary>
        /// Gets or sets the duration that the clip indicator is visible. This is a dependency property.
        /// </summary>
        public float ClipIndicatorDuration
        {
            get => (float)this.GetValue(ClipIndicatorDurationProperty);
            set => this.SetValue(ClipIndicatorDurationProperty, value);
        }

        public int BarWidth { get; set; }

        public Thickness BarMargin { get; set; }

        public double BarRadiusX { get; set; }

        public double BarRadiusY { get; set; }

        private void OnSizedChanged(object sender, SizeChangedEventArgs e)
        {
            this._audioBarFillController.RefreshFill();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so a repeated Loaded event does not attach the handlers twice.
            this.OnUnloaded(sender, e);
            // Keep the instance that was subscribed, so OnUnloaded detaches from it even if the
            // DataContext has changed since.
            this._subscribedViewModel = ViewModelDataContext;
            this._subscribedViewModel.PeakInDecibelCalculated += this.OnPeakValueEvent;
            this._subscribedViewModel.RMSInDecibelCalculated += this.OnRMSValueEvent;
        }

        private WPFTimeline.AudioAnalyzer.AudioPlaybackMeasurementValuesViewModel _subscribedViewModel;

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this._subscribedViewModel == null)
            {
                return;
            }

            this._subscribedViewModel.PeakInDecibelCalculated -= this.OnPeakValueEvent;
            this._subscribedViewModel.RMSInDecibelCalculated -= this.OnRMSValueEvent;
            this._subscribedViewModel = null;
        }
        private WPFTimeline.AudioAnalyzer.AudioPlaybackMeasurementValuesViewModel ViewModelDataContext => this.DataContext as WPFTimeline.AudioAnalyzer.AudioPlaybackMeasurementValuesViewModel;

        private void SafeDispatchAction(Action action)
        {
            // BeginInvoke returns at once; the action runs later on the UI thread and is dropped
            // if by then the DataContext is no longer the measurement view model.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                if (this.ViewModelDataContext == null)
                {
                    return;
                }

                action();
            }));
        }

        private void OnRMSValueEvent(object sender, EventArgs e)
        {
            // The value is read when the queued action runs, not when the event fired, so several
            // queued events all apply the latest value.
            this.SafeDispatchAction(() => this.OnRMSValueInDecibelsChanged(this.ViewModelDataContext.RMSInDecibel));
        }

        private void OnPeakValueEvent(object sender, EventArgs e)
        {
            this.SafeDispatchAction(() => this.OnPeakValueInDecibelsChanged(this.ViewModelDataContext.PeakInDecibel));
        }

        private void OnPeakValueInDecibelsChanged(float decibel)
        {
            // A peak of 0 dB or more counts as clipping; for example, 0.0 shows the indicator for
            // ClipIndicatorDuration seconds, while -0.1 does not.
            if (decibel >= 0.0f)
            {
                this.ClipIndicatorVisibilityController.ShowClipIndicator(this.ClipIndicatorDuration);
            }

            this._audioBarFillController.UpdatePeak(decibel);
        }

        private void OnRMSValueInDecibelsChanged(float decibel)
        {
            this._audioBarFillController.UpdateRMS(decibel);
        }
    }
}
