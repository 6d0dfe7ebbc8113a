/*
 * Draws a scrolling, zoomable timeline ruler: tick marks are painted by tiling one major-tick
 * interval across a template rectangle, and labels are placed at each major tick in an items
 * control. The zoom level comes from a frame-based tick provider, picked from the current
 * pixels-per-frame. Offset, size, scale, brush and frame-rate changes feed into a shared
 * `_currentZoomLevelTicks`. Callbacks must select the zoom level in UpdateTickMarks before
 * UpdateTickLabels reads it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using NeverTranslateNS;
using WPFTimeline.DataTypes;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// Both parts are optional; when either is missing from the template, its update is skipped.
    /// </summary>
    [TemplatePart(Name = "PART_TicksRectangle", Type = typeof(Rectangle))]
    [TemplatePart(Name = "PART_TicksLabels", Type = typeof(ItemsControl))]
    public class TicksControl : Control
    {
        /// <summary>
        /// A zoom level is chosen only if its major ticks land at least this many pixels apart.
        /// </summary>
        private const int _minPixelsBetweenMajorTicks = 100;
        private readonly ObservableCollection<TimelineTickLabelViewModel> _tickLabels;
        private readonly ITimelineTicksProvider _timelineTicksProvider;
        private readonly DrawingBrush _ticksBrush;
        private Rectangle _ticksRectangle;
        /// <summary>
        /// Shared by the marks, the viewport and the labels, and reset only by SetCurrentZoomLevel.
        /// </summary>
        private TimelineTickData _currentZoomLevelTicks;

        public static readonly DependencyProperty PixelOffsetProperty;
        public static readonly DependencyProperty PixelsPerFrameProperty;
        public static readonly DependencyProperty TickBrushProperty;
        public static readonly DependencyProperty DurationPerFrameProperty;
        public static readonly DependencyProperty FrameRateProperty;

        static TicksControl()
        {
            PixelOffsetProperty = DependencyProperty.Register("PixelOffset", typeof(double), typeof(TicksControl),
                new PropertyMetadata(0.0, OnPixelOffsetChanged));

            PixelsPerFrameProperty = DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(TicksControl),
                new PropertyMetadata(0.4, OnPixelsPerFrameChanged));

            TickBrushProperty = DependencyProperty.Register("TickBrush", typeof(Brush), typeof(TicksControl),
                new PropertyMetadata(new SolidColorBrush(Colors.White), OnTickBrushChanged));

            DurationPerFrameProperty = DependencyProperty.Register("DurationPerFrame", typeof(long), typeof(TicksControl),
                new PropertyMetadata((long)1));

            FrameRateProperty = DependencyProperty.Register("FrameRate", typeof(int), typeof(TicksControl), new PropertyMetadata(0, OnFrameRateChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TicksControl),
                new FrameworkPropertyMetadata(typeof(TicksControl)));
        }

        public TicksControl()
        {
            _ticksBrush = new DrawingBrush
            {
                TileMode = TileMode.Tile,
                Stretch = Stretch.None,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                ViewportUnits = BrushMappingMode.Absolute
            };

            _tickLabels = new ObservableCollection<TimelineTickLabelViewModel>();
            _timelineTicksProvider = new FrameBasedTimelineTicksProvider();
            // FrameRate still holds its default of 0 here, so the provider starts with that rate
            // until OnFrameRateChanged runs.
            _timelineTicksProvider.SetFrameRate(FrameRate);
            // Level 0 serves until the first UpdateTickMarks picks a level for the real scale.
            _currentZoomLevelTicks = _timelineTicksProvider.TimelineTicks[0];

            SizeChanged += TicksControl_SizeChanged;
        }

        private void TicksControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Width changes never alter the chosen zoom level, so only the tile height and the
            // label range need refreshing.
            UpdateViewport();
            UpdateTickLabels();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _ticksRectangle = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TicksRectangle")) as Rectangle;
            if (_ticksRectangle != null)
            {
                _ticksRectangle.Fill = _ticksBrush;
                UpdateTickMarks();
            }

            var tickLabels = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TicksLabels")) as ItemsControl;
            if (tickLabels != null)
            {
                tickLabels.ItemsSource = _tickLabels;
                UpdateTickLabels();
            }
        }

        /// <summary>
        /// Rebuilds every label on each call, one per major tick across the visible span plus one
        /// extra on each side, so labels at the edges stay in place while scrolling.
        /// </summary>
        private void UpdateTickLabels()
        {
            _tickLabels.Clear();

            // These are frame positions, not times: pixels divided by pixels per frame.
            double startTime = (PixelOffset / PixelsPerFrame);
            double endTime = ((PixelOffset + ActualWidth) / PixelsPerFrame);

            if (_currentZoomLevelTicks.FramesPerMajorTick <= 0)
                return;

            // For example, PixelOffset 250, width 300, PixelsPerFrame 0.4 and 250 frames per major
            // tick give frames 625 to 1375, so indices 1 to 7. The checked casts throw
            // OverflowException instead of wrapping.
            var lowerIndex = checked((int)Math.Floor(startTime / _currentZoomLevelTicks.FramesPerMajorTick) - 1);
            var upperIndex = checked((int)Math.Ceiling(endTime / _currentZoomLevelTicks.FramesPerMajorTick) + 1);

            for (long index = lowerIndex; index <= upperIndex; index = checked(index + 1))
            {
                var tick = new TimelineTickLabelViewModel(FrameRate, DurationPerFrame);
                var xFrameOffset = checked(index * _currentZoomLevelTicks.FramesPerMajorTick);

                // Converts the tick's absolute pixel position into a position relative to the
                // scrolled left edge.
                tick.HorizontalOffset = xFrameOffset * PixelsPerFrame - PixelOffset;
                tick.Frame = xFrameOffset;

                _tickLabels.Add(tick);
            }
        }

        /// <summary>
        /// Picks the zoom level, rebuilds one frozen tile drawing in TickBrush, and refits the
        /// tiling viewport to the new tile width.
        /// </summary>
        private void UpdateTickMarks()
        {
            SetCurrentZoomLevel();

            var drawing = new GeometryDrawing { Brush = TickBrush };
            var ticksGeometry = GetTicksGeometry();

            drawing.Geometry = ticksGeometry;
            drawing.Freeze();
            _ticksBrush.Drawing = drawing;

            UpdateViewport();
        }

        private void SetCurrentZoomLevel()
        {
            // The loop assumes the provider lists levels from densest to sparsest. If none is wide
            // enough, the last level stays selected.
            foreach (var t in _timelineTicksProvider.TimelineTicks)
            {
                _currentZoomLevelTicks = t;
                // With the default 0.4 pixels per frame, a level of 250 frames per major tick
                // gives exactly 100 pixels and is accepted.
                if (t.FramesPerMajorTick * PixelsPerFrame >= _minPixelsBetweenMajorTicks)
                    return;
            }
        }

        private GeometryGroup GetTicksGeometry()
        {
            var ticksGeometry = new GeometryGroup();
            // The major tick at the tile's left edge is the tallest mark, 18 pixels.
            ticksGeometry.Children.Add(new RectangleGeometry(new Rect(0, 0, 1, 18.0)));

            int totalNumberOfTicks = checked(_currentZoomLevelTicks.MinorTicksPerMajorTick * _currentZoomLevelTicks.TinyTicksPerMinorTick);
            // Integer division: 30 frames per major tick with 3 minor and 5 tiny ticks gives 15
            // slots of 2 frames. Any remainder is dropped, so the last slot can fall short of the
            // tile's end.
            int frameDistancePerTinyTicks = _currentZoomLevelTicks.FramesPerMajorTick / totalNumberOfTicks;

            // Starts at 1 because index 0 is the major tick added above.
            for (int index = 1; index < totalNumberOfTicks; index = checked(index + 1))
            {
                double xOffset = checked(index * frameDistancePerTinyTicks) * PixelsPerFrame;
                // Every TinyTicksPerMinorTick-th mark is a 14-pixel minor tick, and the rest are
                // 8-pixel tiny ticks. In the 3×5 example, indices 5 and 10 are minor.
                double tickSize = (index % _currentZoomLevelTicks.TinyTicksPerMinorTick == 0) ? 14 : 8;

                var minorTickRect = new Rect(xOffset, 0, 1, tickSize);
                ticksGeometry.Children.Add(new RectangleGeometry(minorTickRect));
            }

            return ticksGeometry;
        }

        private void UpdateViewport()
        {
            // Without a positive spacing there is no tile width, so the viewport is left
            // unchanged.
            if (_currentZoomLevelTicks.FramesPerMajorTick <= 0)
                return;

            double viewportWidth = PixelsPerFrame * _currentZoomLevelTicks.FramesPerMajorTick;

            // The negative modulo moves the tile origin to stay in step with the scroll.
            // PixelOffset 250 with 100-pixel tiles puts the tile at x = -50, so marks land at
            // multiples of 100 in content coordinates.
            _ticksBrush.Viewport = new Rect(-PixelOffset % viewportWidth, 0, viewportWidth, ActualHeight);
        }

        public double PixelOffset
        {
            get
            {
                return (double)GetValue(PixelOffsetProperty);
            }
            set
            {
                SetValue(PixelOffsetProperty, value);
            }
        }

        private static void OnPixelOffsetChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var self = sender as TicksControl;
            self.UpdateViewport();
            self.UpdateTickLabels();
        }

        public double PixelsPerFrame
        {
            get
            {
                return (double)GetValue(PixelsPerFrameProperty);
            }
            set
            {
                SetValue(PixelsPerFrameProperty, value);
            }
        }

        private static void OnPixelsPerFrameChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TicksControl)sender).OnPixelsPerFrameChanged();
        }

        /// <summary>
        /// Marks come first because they reselect the zoom level that the labels then read.
        /// </summary>
        private void OnPixelsPerFrameChanged()
        {
            UpdateTickMarks();
            UpdateTickLabels();
        }

        public Brush TickBrush
        {
            get
            {
                return (Brush)GetValue(TickBrushProperty);
            }
            set
            {
                SetValue(TickBrushProperty, value);
            }
        }

        private static void OnTickBrushChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TicksControl)sender).OnTickBrushChanged();
        }

        private void OnTickBrushChanged()
        {
            UpdateTickMarks();
        }

        /// <summary>
        /// This has no change callback; labels pick up a new value only on their next rebuild.
        /// </summary>
        public long DurationPerFrame
        {
            get
            {
                return (long)GetValue(DurationPerFrameProperty);
            }
            set
            {
                SetValue(DurationPerFrameProperty, value);
            }
        }

        public int FrameRate
        {
            get
            {
                return (int)GetValue(FrameRateProperty);
            }
            set
            {
                SetValue(FrameRateProperty, value);
            }
        }

        private static void OnFrameRateChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TicksControl)sender).OnFrameRateChanged();
        }

        private void OnFrameRateChanged()
        {
            // The provider must get the new rate before UpdateTickMarks chooses a level from its
            // tick list.
            _timelineTicksProvider.SetFrameRate(FrameRate);
            UpdateTickMarks();
            UpdateTickLabels();
        }
    }
}
