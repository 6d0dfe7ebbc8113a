/*
 * Keeps one time value in step across three forms: a total frame count, a total in milliseconds,
 * and separate minutes, seconds and frames fields, all as WPF dependency properties that can be
 * bound. Each change callback passes to an instance method that recomputes the other forms from
 * the changed one, using TimelineFrameRate. The shared _recalculating flag is passed by reference
 * to ValueRestorer.CallAction around each recalculation. It makes a method return at once when a
 * recalculation is already under way, so the properties it sets do not start further
 * recalculations. Changing the frame rate rescales TotalFrames so it covers the same span of time.
 */
using SharedManagedTypes;
using TimeHelper = WPFCommonFiles.Helpers.TimeHelper;
using System.Windows;
using System.Windows.Controls;
namespace WPFPropertiesPanel.Quiz
{
    public partial class TimeInputControl : UserControl
    {
        #region Constructor
        public TimeInputControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Total Frames
        /// <summary>
        /// The default is written as 0L because WPF requires the metadata default to match the
        /// registered type, which is long here; an int 0 would fail at registration.
        /// </summary>
        public readonly static DependencyProperty TotalFramesProperty = DependencyProperty.Register("TotalFrames", typeof(long),
                typeof(TimeInputControl), new PropertyMetadata(0L, OnTotalFramesChanged));
        public long TotalFrames
        {
            get { return (long)GetValue(TotalFramesProperty); }
            set { SetValue(TotalFramesProperty, value); }
        }
        private static void OnTotalFramesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl timeInputControl = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref timeInputControl._recalculating, timeInputControl.OnTotalFramesChanged);
        }
        private void OnTotalFramesChanged()
        {
            // Returns if another recalculation is in progress; otherwise it claims the flag before
            // setting the parts, so their own callbacks return early.
            if (_recalculating) return;
            else _recalculating = true;

            Minutes = TimeHelper.GetMinutesOnly(TimelineFrameRate, TotalFrames);
            Seconds = TimeHelper.GetSecondsOnly(TimelineFrameRate, TotalFrames);
            Frames = TimeHelper.GetFramesOnly(TimelineFrameRate, TotalFrames);
            // Converts frames to milliseconds: at 30 fps, 95 frames give 95 / 30 * 1000 ≈ 3166.67
            // ms.
            TotalMilliseconds = ((double)TotalFrames / TimelineFrameRate) * 1000;
        }
        #endregion

        #region Total Milliseconds
        public readonly static DependencyProperty TotalMillisecondsProperty = DependencyProperty.Register("TotalMilliseconds", typeof(double),
                typeof(TimeInputControl), new PropertyMetadata(0.0, OnTotalMillisecondsChanged));
        public double TotalMilliseconds
        {
            get { return (double)GetValue(TotalMillisecondsProperty); }
            set { SetValue(TotalMillisecondsProperty, value); }
        }
        private static void OnTotalMillisecondsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl timeInputControl = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref timeInputControl._recalculating, timeInputControl.OnTotalMillisecondsChanged);
        }
        private void OnTotalMillisecondsChanged()
        {
            if (_recalculating) return;
            else _recalculating = true;

            // The +1 ms is added before truncating to whole frames, so a value just short of a
            // frame boundary still lands on it. At 30 fps, 999.9 ms gives 1000.9 / 1000 * 30 ≈
            // 30.03, so 30 frames, where 999.9 alone would give 29.997 and truncate to 29.
            // TotalMilliseconds itself keeps the value that was entered.
            TotalFrames = (long)((TotalMilliseconds + 1) / 1000.0 * (long)TimelineFrameRate);
            Minutes = TimeHelper.GetMinutesOnly(TimelineFrameRate, TotalFrames);
            Seconds = TimeHelper.GetSecondsOnly(TimelineFrameRate, TotalFrames);
            Frames = TimeHelper.GetFramesOnly(TimelineFrameRate, TotalFrames);
        }
        #endregion

        #region Minutes, Seconds, Frames 
        private void OnPartChanged()
        {
            if (_recalculating) return;
            else _recalculating = true;

            // Whichever of minutes, seconds or frames changed, the total is rebuilt from all three
            // parts, and the milliseconds then follow from the new total.
            TotalFrames =
                TimeHelper.CalculateMediaDurationFramesFromParts(TimelineFrameRate, Minutes, Seconds, Frames);
            TotalMilliseconds = ((double)TotalFrames / TimelineFrameRate) * 1000;
        }
        #endregion

        #region Timeline Frame Details
        public readonly static DependencyProperty TimelineFrameRateProperty = DependencyProperty.Register("TimelineFrameRate", typeof(int),
            typeof(TimeInputControl), new PropertyMetadata(30, OnTimelineFrameRateChanged));
        public int TimelineFrameRate
        {
            get { return (int)GetValue(TimelineFrameRateProperty); }
            set { SetValue(TimelineFrameRateProperty, value); }
        }
        private static void OnTimelineFrameRateChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newFramerate = (int)e.NewValue;
            var oldFramerate = (int)e.OldValue;
            // The ratio of the new rate to the old one, e.g. 60 / 30 = 2, is what TotalFrames is
            // multiplied by so it still covers the same time.
            double frameRateChangeFactor = (double)newFramerate / oldFramerate;
            ((TimeInputControl)sender).OnTimelineFrameRateChanged(frameRateChangeFactor);
        }

        void OnTimelineFrameRateChanged(double frameRateChangeFactor)
        {
            // The scaled total is truncated: 95 frames at 30 fps, changed to 25 fps, gives 95 *
            // 0.8333 ≈ 79.17, which is stored as 79.
            ValueRestorer.CallAction(ref _recalculating, () => TotalFrames = (long)(TotalFrames * frameRateChangeFactor));
        }

        /// <summary>
        /// Registered without a change callback, so setting it starts no recalculation in this
        /// control.
        /// </summary>
        public readonly static DependencyProperty TimelineLengthMinutesProperty = DependencyProperty.Register("TimelineLengthMinutes", typeof(int),
            typeof(TimeInputControl), new PropertyMetadata(0));
        public int TimelineLengthMinutes
        {
            get { return (int)GetValue(TimelineLengthMinutesProperty); }
            set { SetValue(TimelineLengthMinutesProperty, value); }
        }
        #endregion

        #region Minute/Second/Frame UI
        public readonly static DependencyProperty MinutesProperty = DependencyProperty.Register("Minutes", typeof(int),
                typeof(TimeInputControl), new PropertyMetadata(0, OnMinutesChanged));
        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        private static void OnMinutesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl timeInputControl = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref timeInputControl._recalculating, timeInputControl.OnPartChanged);
        }

        public readonly static DependencyProperty SecondsProperty = DependencyProperty.Register("Seconds", typeof(int),
                typeof(TimeInputControl), new PropertyMetadata(0, OnSecondsChanged));
        public int Seconds
        {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }
        private static void OnSecondsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl timeInputControl = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref timeInputControl._recalculating, timeInputControl.OnPartChanged);
        }

        public readonly static DependencyProperty FramesProperty = DependencyProperty.Register("Frames", typeof(int),
                typeof(TimeInputControl), new PropertyMetadata(0, OnFramesChanged));
        public int Frames
        {
            get { return (int)GetValue(FramesProperty); }
            set { SetValue(FramesProperty, value); }
        }
        private static void OnFramesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl timeInputControl = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref timeInputControl._recalculating, timeInputControl.OnPartChanged);
        }
        #endregion

        /// <summary>
        /// Shared by every recalculation path above; it is set by whichever recalculation runs
        /// first, so nested property callbacks return early.
        /// </summary>
        bool _recalculating = false;
    }
}
