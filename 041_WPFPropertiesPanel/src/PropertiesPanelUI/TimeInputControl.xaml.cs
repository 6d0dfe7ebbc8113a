/*
 * Keeps one duration in three linked forms, all measured at TimelineFrameRate: a total frame
 * count, a total in milliseconds, and separate minutes, seconds and frames parts. Each dependency
 * property's change callback passes the shared _recalculating flag by reference to
 * ValueRestorer.CallAction and runs an instance method that derives the other forms. That method
 * sets the flag first, so the property writes it makes re-enter a callback that sees the flag and
 * returns. A frame-rate change rescales TotalFrames, which in turn refreshes the parts and the
 * milliseconds.
 */
using System.Windows;
using System.Windows.Controls;
using SharedManagedTypes;
using TimeHelper = WPFCommonFiles.Helpers.TimeHelper;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for TimeInputControl.xaml
    /// </summary>
    public partial class TimeInputControl : UserControl
    {
        public TimeInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is written as 0L because WPF requires the metadata default to match the
        /// registered long type; a plain 0 would be boxed as int and registration would fail.
        /// </summary>
        public static readonly DependencyProperty TotalFramesProperty =
            DependencyProperty.Register("TotalFrames", typeof(long), typeof(TimeInputControl),
                                        new PropertyMetadata(0L, OnTotalFramesChanged));

        public long TotalFrames
        {
            get { return (long)GetValue(TotalFramesProperty); }
            set { SetValue(TotalFramesProperty, value); }
        }

        /// <summary>
        /// Re-entrancy guard shared by every recalculation path; while it is true, a change
        /// callback raised by another path's property writes returns without recalculating.
        /// </summary>
        private bool _recalculating;

        private static void OnTotalFramesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl c = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref c._recalculating, c.OnTotalFramesChanged);
        }

        private void OnTotalFramesChanged()
        {
            if (_recalculating)
            {
                return;
            }
            _recalculating = true;
            // Splits the frame count into its parts; these writes raise OnPartChanged, which
            // returns early because the flag is already set.
            Minutes = TimeHelper.GetMinutesOnly(TimelineFrameRate, TotalFrames);
            Seconds = TimeHelper.GetSecondsOnly(TimelineFrameRate, TotalFrames);
            Frames = TimeHelper.GetFramesOnly(TimelineFrameRate, TotalFrames);
            // Both operands are cast to double to avoid integer division: 45 frames at 30 fps
            // gives 1.5 s, that is 1500 ms, instead of 1000.
            TotalMilliseconds = (double)TotalFrames / (double)TimelineFrameRate * 1000;
        }

        public static readonly DependencyProperty TotalMillisecondsProperty =
            DependencyProperty.Register("TotalMilliseconds", typeof(double), typeof(TimeInputControl),
                                        new PropertyMetadata(0.0, OnTotalMillisecondsChanged));

        public double TotalMilliseconds
        {
            get { return (double)GetValue(TotalMillisecondsProperty); }
            set { SetValue(TotalMillisecondsProperty, value); }
        }

        private static void OnTotalMillisecondsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl c = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref c._recalculating, c.OnTotalMillisecondsChanged);
        }

        private void OnTotalMillisecondsChanged()
        {
            if (_recalculating)
            {
                return;
            }
            _recalculating = true;
            // frame numbers are zero-based, so add one millisecond to avoid
            // rounding to the previous frame when we hit the exact number
            // of milliseconds in a frame.  This also matches the existing
            // approach of having 59s + 999ms stay as 59s + 999ms rather than
            // changing to 1min + 0s + 0ms.
            TotalFrames = (long)(((TotalMilliseconds + 1) / 1000) * TimelineFrameRate);
            // TotalMilliseconds is not rewritten on this path, so the value the user typed stays
            // as entered instead of being snapped to a frame boundary. The TotalFrames write above
            // raised its own callback, which returned because the flag was set. Example at 30 fps:
            // 500 ms gives (501 / 1000) * 30 = 15.03, which the long cast truncates to 15 frames.
            Minutes = TimeHelper.GetMinutesOnly(TimelineFrameRate, TotalFrames);
            Seconds = TimeHelper.GetSecondsOnly(TimelineFrameRate, TotalFrames);
            Frames = TimeHelper.GetFramesOnly(TimelineFrameRate, TotalFrames);
        }

        private void OnPartChanged()
        {
            if (_recalculating)
            {
                return;
            }
            _recalculating = true;
            // Rebuilds the frame count from the three parts, then the milliseconds from that
            // count; at 30 fps a total of 90 frames yields 90 / 30 * 1000 = 3000 ms.
            TotalFrames = TimeHelper.CalculateMediaDurationFramesFromParts(TimelineFrameRate, Minutes, Seconds, Frames);
            TotalMilliseconds = (double)TotalFrames / (double)TimelineFrameRate * 1000;
        }

        /// <summary>
        /// Defaults to 30 frames per second; every conversion in the control multiplies or divides
        /// by this value.
        /// </summary>
        public static readonly DependencyProperty TimelineFrameRateProperty =
            DependencyProperty.Register("TimelineFrameRate", typeof(int), typeof(TimeInputControl),
                                        new PropertyMetadata(30, OnTimelineFrameRateChanged));
        
        public int TimelineFrameRate
        {
            get { return (int)GetValue(TimelineFrameRateProperty); }
            set { SetValue(TimelineFrameRateProperty, value); }
        }

        private static void OnTimelineFrameRateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The change factor is the new rate over the old one, computed in double so that 25 /
            // 30 gives about 0.833 rather than 0.
            int newFrameRate = (int) e.NewValue;
            int oldFrameRate = (int) e.OldValue;
            // Do not capture instance members in lamda statements, C# compiler will allocate a class
            // for captured instance members, which will cause added memory increase when called
            double frameRateChangeFactor = newFrameRate / (double)oldFrameRate;
            ((TimeInputControl)sender).OnTimelineFrameRateChanged(frameRateChangeFactor);
        }

        private void OnTimelineFrameRateChanged(double frameRateChangeFactor)
        {
            ValueRestorer.CallAction(ref _recalculating, () =>
            {
                // Scales the frame count so the duration stays the same: 90 frames at 30 fps
                // become 180 at 60 fps, both 3 seconds. The long cast truncates, so 45 frames
                // moving from 30 to 25 fps become 37, not 37.5. The write raises the TotalFrames
                // callback, which refreshes the parts and the milliseconds at the new rate when no
                // recalculation is under way.
                TotalFrames = (long)(TotalFrames * frameRateChangeFactor);
            });
        }

        public static readonly DependencyProperty TimelineLengthMinutesProperty =
            DependencyProperty.Register("TimelineLengthMinutes", typeof(int), typeof(TimeInputControl),
                                        new PropertyMetadata(0));

        public int TimelineLengthMinutes
        {
            get { return (int)GetValue(TimelineLengthMinutesProperty); }
            set { SetValue(TimelineLengthMinutesProperty, value); }
        }

        public static readonly DependencyProperty MinutesProperty =
            DependencyProperty.Register("Minutes", typeof(int), typeof(TimeInputControl),
                                        new PropertyMetadata(0, OnMinutesChanged));

        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        private static void OnMinutesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl c = (TimeInputControl)sender;
            // The Minutes, Seconds and Frames callbacks all route to OnPartChanged, so editing any
            // one part recomputes both totals from all three parts.
            ValueRestorer.CallAction(ref c._recalculating, c.OnPartChanged);
        }

        public static readonly DependencyProperty SecondsProperty =
            DependencyProperty.Register("Seconds", typeof(int), typeof(TimeInputControl),
                                        new PropertyMetadata(0, OnSecondsChanged));

        public int Seconds
        {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }
        private static void OnSecondsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl c = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref c._recalculating, c.OnPartChanged);
        }

        public static readonly DependencyProperty FramesProperty =
            DependencyProperty.Register("Frames", typeof(int), typeof(TimeInputControl),
                                        new PropertyMetadata(0, OnFramesChanged));

        public int Frames
        {
            get { return (int)GetValue(FramesProperty); }
            set { SetValue(FramesProperty, value); }
        }
        private static void OnFramesChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeInputControl c = (TimeInputControl)sender;
            ValueRestorer.CallAction(ref c._recalculating, c.OnPartChanged);
        }
    }
}
