using System;
using System.Windows;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI.Audiate
{
    /// <summary>
    /// Control for the Boundary boxes displayed around media.
    /// </summary>
    public partial class AudiateSyncBoundary : LeftClickPassThroughControl
    {
        #region Properties

        /// <summary>
        /// The pixels per frame multiplier.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty = 
            DependencyProperty.Register(
                nameof(PixelsPerFrame), 
                typeof(double), 
                typeof(AudiateSyncBoundary),
                new FrameworkPropertyMetadata(
                    0.0, 
                    Update));
        
        /// <summary>
        /// The boundary start.
        /// </summary>
        public static readonly DependencyProperty BoundaryStartProperty = 
            DependencyProperty.Register(
                nameof(BoundaryStart), 
                typeof(long), 
                typeof(AudiateSyncBoundary),
                new FrameworkPropertyMetadata(
                    0L, 
                    Update));

        /// <summary>
        /// The boundary end.
        /// </summary>
        public static readonly DependencyProperty BoundaryEndProperty = 
            DependencyProperty.Register(
                nameof(BoundaryEnd), 
                typeof(long), 
                typeof(AudiateSyncBoundary),
                new FrameworkPropertyMetadata(
                    0L, 
                    Update));

        /// <summary>
        /// The boundary pixel offset.
        /// </summary>
        public static readonly DependencyProperty BoundaryPixelOffsetProperty = 
            DependencyProperty.Register(
                nameof(BoundaryPixelOffset), 
                typeof(double), 
                typeof(AudiateSyncBoundary),
                new PropertyMetadata(0.0));

        /// <summary>
        /// The boundary pixel width.
        /// </summary>
        public static readonly DependencyProperty BoundaryPixelWidthProperty = 
            DependencyProperty.Register(
                nameof(BoundaryPixelWidth),
                typeof(double), 
                typeof(AudiateSyncBoundary),
                new PropertyMetadata(0.0));
        
        #endregion Properties

        /// <summary>
        /// Default constructor for the Audiate Sync Boundary
        /// </summary>
        public AudiateSyncBoundary()
        {
            // Offset and width keep their 0.0 defaults until one of the three inputs changes,
            // because Update only runs on a change.
            InitializeComponent();
        }

        #region Convenience

        /// <summary>
        /// Pixels per frame
        /// </summary>
        public double PixelsPerFrame
        {
            get => (double)GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        /// <summary>
        /// The frame of the boundary's starting point.
        /// </summary>
        public long BoundaryStart
        {
            get => (long)GetValue(BoundaryStartProperty);
            set => SetValue(BoundaryStartProperty, value);
        }

        /// <summary>
        /// The frame of the boundary's ending point.
        /// </summary>
        public long BoundaryEnd
        {
            get => (long)GetValue(BoundaryEndProperty);
            set => SetValue(BoundaryEndProperty, value);
        }

        /// <summary>
        /// The pixel length since the beginning of the timeline of the boundary.
        /// </summary>
        public double BoundaryPixelOffset
        {
            get => (double)GetValue(BoundaryPixelOffsetProperty);
            private set => SetValue(BoundaryPixelOffsetProperty, value);
        }

        /// <summary>
        /// The pixel length of the boundary.
        /// </summary>
        public double BoundaryPixelWidth
        {
            get => (double)GetValue(BoundaryPixelWidthProperty);
            private set => SetValue(BoundaryPixelWidthProperty, value);
        }

        #endregion Convenience
        
        /// <summary>
        /// All three inputs share this callback, so the offset and width follow a change to the
        /// zoom or to either end frame.
        /// </summary>
        private static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var boundary = (AudiateSyncBoundary)d;
            boundary.UpdateValues();
        }

        private void UpdateValues()
        {
            // Pixels are the frame multiplied by the pixels per frame. Example: at 2 pixels per
            // frame, frames 10–40 give offset 20 and width 60.
            var startPixel = PixelsPerFrame * BoundaryStart;
            var endPixel = PixelsPerFrame * BoundaryEnd;

            // Math.Abs keeps both values non-negative, so an end before the start still gives a
            // positive width rather than a negative size.
            BoundaryPixelOffset = Math.Abs(startPixel);
            BoundaryPixelWidth = Math.Abs(endPixel - startPixel);
        }
    }
}
