/*
 * Turns frame numbers on a timeline into pixel positions for a selection range and a playhead. The
 * four inputs are PixelsPerFrame, PlayheadFrame, SelectionStart and SelectionEnd, and all of them
 * share one change callback. That callback recomputes the outputs PlayheadPixelXOffset,
 * SelectionXOffset and SelectionPixelWidth, which have private setters. The hit-test predicate
 * handed to the base class checks points against that same computed selection span.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.ViewModel;
using WPFTimeline.CustomControls;
using System.Diagnostics.CodeAnalysis;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for SelectionPlayheadTimelineRange.xaml
    /// </summary>
    public partial class SelectionPlayheadTimelineRange : LeftClickPassThroughControl
    {
        public SelectionPlayheadTimelineRange()
        {
            // Both ends are inclusive, and the offsets are read each time a point is tested; with
            // SelectionXOffset 8 and SelectionPixelWidth 13, any X from 8 to 21 passes.
            HitTestPredicate = HitPoint => 
                                    SelectionXOffset <= HitPoint.X && HitPoint.X <= SelectionXOffset + SelectionPixelWidth;

           InitializeComponent();
        }

        /*************
         * DEPENDENCY PROPERTIES
         * **********/
 
        public double PixelsPerFrame  { get { return (double)GetValue(PixelsPerFrameProperty); }  set { SetValue(PixelsPerFrameProperty, value); } }
        public Int64 PlayheadFrame    { get { return (Int64)GetValue(PlayheadFrameProperty); }    set { SetValue(PlayheadFrameProperty, value); } }
        public Int64 SelectionStart   { get { return (Int64)GetValue(SelectionStartProperty); }   set { SetValue(SelectionStartProperty, value); } }
        public Int64 SelectionEnd     { get { return (Int64)GetValue(SelectionEndProperty); }     set { SetValue(SelectionEndProperty, value); } }

        public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(SelectionPlayheadTimelineRange), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(Update)));
        public static readonly DependencyProperty PlayheadFrameProperty = DependencyProperty.Register("PlayheadFrame", typeof(Int64), typeof(SelectionPlayheadTimelineRange), new FrameworkPropertyMetadata(0L, new PropertyChangedCallback(Update)));
        public static readonly DependencyProperty SelectionStartProperty = DependencyProperty.Register("SelectionStart", typeof(Int64), typeof(SelectionPlayheadTimelineRange), new FrameworkPropertyMetadata(0L, new PropertyChangedCallback(Update)));
        public static readonly DependencyProperty SelectionEndProperty = DependencyProperty.Register("SelectionEnd", typeof(Int64), typeof(SelectionPlayheadTimelineRange), new FrameworkPropertyMetadata(0L, new PropertyChangedCallback(Update)));


        /// <summary>
        /// Shared by all four inputs, so a change to any one of them recomputes every output,
        /// including the playhead offset.
        /// </summary>
        private static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectionPlayheadTimelineRange)d).UpdateValues();
        }
        private void UpdateValues()

        {
            // Start and end may arrive in either order, and the Min and Max below normalise them.
            // With PixelsPerFrame 2, SelectionStart 10 and SelectionEnd 4, these give 20 and 8, so
            // SelectionXOffset is 8 and the width is 12 before the adjustment.
            double selStart = (PixelsPerFrame * SelectionStart);
            double selEnd = (PixelsPerFrame * SelectionEnd);
            PlayheadPixelXOffset = (PixelsPerFrame * PlayheadFrame);
            SelectionXOffset = Math.Min(selStart, selEnd);
            SelectionPixelWidth = Math.Max(selStart, selEnd) - SelectionXOffset;

            // A non-empty selection gets one extra pixel, turning the example's 12 into 13, while
            // equal start and end frames leave the width at 0.
            if (SelectionStart != SelectionEnd)
            {
                SelectionPixelWidth++;
            }
        }

        public bool IsDragging { get { return (bool)GetValue(IsDraggingProperty); } set { SetValue(IsDraggingProperty, value); } }


        /// <summary>
        /// IsDragging has no change callback, so setting it never triggers a recompute.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register("IsDragging", typeof(bool), typeof(SelectionPlayheadTimelineRange), new PropertyMetadata(false));
        public static readonly DependencyProperty PlayheadPixelXOffsetProperty = DependencyProperty.Register("PlayheadPixelXOffset", typeof(double), typeof(SelectionPlayheadTimelineRange), new PropertyMetadata(0.0d));
        public static readonly DependencyProperty SelectionXOffsetProperty = DependencyProperty.Register("SelectionXOffset", typeof(double), typeof(SelectionPlayheadTimelineRange), new PropertyMetadata(0.0d));
        public static readonly DependencyProperty SelectionPixelWidthProperty = DependencyProperty.Register("SelectionPixelWidth", typeof(double), typeof(SelectionPlayheadTimelineRange), new PropertyMetadata(0.0d));

        /// <summary>
        /// Within this class only UpdateValues assigns these outputs, and they stay at 0 until one
        /// of the inputs changes.
        /// </summary>
        public double PlayheadPixelXOffset { get { return (double)GetValue(PlayheadPixelXOffsetProperty); } private set { SetValue(PlayheadPixelXOffsetProperty, value); } }
        public double SelectionXOffset { get { return (double)GetValue(SelectionXOffsetProperty); } private set { SetValue(SelectionXOffsetProperty, value); } }
        public double SelectionPixelWidth { get { return (double)GetValue(SelectionPixelWidthProperty); } private set { SetValue(SelectionPixelWidthProperty, value); } }
    }
}
