using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for AudioLevelKeyframe.xaml
    /// </summary>
    public partial class AudioLevelKeyframe : UserControl
    {
        /// <summary>
        /// Maximum value for the audio above 0dB
        /// </summary>
        public const double TopMaxValue = 5.0;

        /// <summary>
        /// Maximum value for the audio below 0dB
        /// </summary>
        public const double BottomMaxValue = 1.0;

        #region public dependency properties

        /// <summary>
        /// Audio level associated with this keyframe
        /// </summary>
        public static readonly DependencyProperty AudioLevelProperty =
            DependencyProperty.Register("AudioLevel", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0, OnAudioLevelPropertyChanged));

        /// <summary>
        /// Audio level of the next keyframe
        /// </summary>
        public static readonly DependencyProperty NextAudioLevelProperty =
            DependencyProperty.Register("NextAudioLevel", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0, OnAudioLevelPropertyChanged));

        /// <summary>
        /// Flag to determine if this is the last audio keyframe
        /// </summary>
        public static readonly DependencyProperty HasNextAudioKeyframeProperty =
            DependencyProperty.Register("HasNextAudioKeyframe", typeof(bool), typeof(AudioLevelKeyframe), new PropertyMetadata(false, OnAudioLevelPropertyChanged));

        /// <summary>
        /// Pixel offset for the audio level
        /// </summary>
        public static readonly DependencyProperty AudioLevelPixelOffsetProperty =
            DependencyProperty.Register("AudioLevelPixelOffset", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0));

        /// <summary>
        /// Pixel offset from the next keyframe
        /// </summary>
        public static readonly DependencyProperty NextAudioLevelPixelOffsetProperty =
            DependencyProperty.Register("NextAudioLevelPixelOffset", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0));

        /// <summary>
        /// Height of the section under 0db
        /// </summary>
        public static readonly DependencyProperty BottomSectionHeightProperty =
            DependencyProperty.Register("BottomSectionHeight", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0, OnAudioLevelPropertyChanged));

        /// <summary>
        /// Height of the section above 0db
        /// </summary>
        public static readonly DependencyProperty TopSectionHeightProperty =
            DependencyProperty.Register("TopSectionHeight", typeof(double), typeof(AudioLevelKeyframe), new PropertyMetadata((double)0, OnAudioLevelPropertyChanged));
        #endregion public dependency properties

        #region public constructors

        /// <summary>
        /// Constructor for AudioLevelKeyframe
        /// </summary>
        public AudioLevelKeyframe()
        {
            InitializeComponent();

            // Re-runs the offset calculation whenever the control is resized.
            SizeChanged += AudioLevelKeyframeSizeChanged;

            // Placement is computed in code so the value popup can be pulled back inside the media
            // view horizontally.
            keyframeValuePopup.CustomPopupPlacementCallback += CustomPopupPlacementCallbackHandler;

        }

        /// <summary>
        /// Only X is adjusted. Y and the vertical primary axis are kept as WPF proposed.
        /// </summary>
        private CustomPopupPlacement[] CustomPopupPlacementCallbackHandler(Size popupSize, Size targetSize, Point offset)
        {
            // Default placement when the keyframe lies inside the media view or no media view is
            // found.
            var origPopupPlacement = new CustomPopupPlacement(offset, PopupPrimaryAxis.Vertical);
            var mediaView = this.FindVisualAncestor<TimelineMediaViewBase>();   // Must find visual ancestor because this popup is not in logical or visual tree
            if (mediaView != null)
            {
                var dpi = DPIHelper.GetDpiOfVisual(mediaView);
                //find translated point of this envelope to the editing clips holding window, not this one's own parent window                
                Point offsetFromMediaView = this.TranslatePoint(new Point(0, 0), mediaView);
                // Example: at X = -30 with DpiScaleX 1.25, the popup is shifted right by 37.5 so
                // it sits at the left edge of the media view. The shift is scaled by DpiScaleX to
                // match the placement offset's units.
                if (offsetFromMediaView.X < 0)
                {
                    //if this envelope is out of left boundary of the editing clips
                    double offsetX = -offsetFromMediaView.X * dpi.DpiScaleX;
                    origPopupPlacement = new CustomPopupPlacement(new Point(offsetX, offset.Y), PopupPrimaryAxis.Vertical);
                }
                else if (offsetFromMediaView.X > mediaView.ActualWidth)
                {
                    //if this envelope is out of right boundary
                    double offsetX = (mediaView.ActualWidth - offsetFromMediaView.X) * dpi.DpiScaleX;
                    // Example: with a media view 800 wide, a keyframe at X = 850 and DpiScaleX
                    // 1.5, the offset is -75, which pulls the popup back to the right edge.
                    origPopupPlacement = new CustomPopupPlacement(new Point(offsetX, offset.Y), PopupPrimaryAxis.Vertical);
                }
            }
            // Only one candidate placement is offered.
            return new CustomPopupPlacement[] { origPopupPlacement };

        }
        #endregion public constructors

        /// <summary>
        /// Enforces that the control may not be bigger than its parent.
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The base result is kept for unbounded constraints because a measured size must not
            // be infinite.
            Size size = base.MeasureOverride(constraint);

            // This code will enforce that the control may not be bigger than
            // its parent.
            if (double.IsPositiveInfinity(constraint.Width) ||
                double.IsPositiveInfinity(constraint.Height))
            {
                return size;
            }
            // A finite constraint is returned as the desired size, so the control fills its slot
            // but never asks for more.
            return constraint;
        }

        /// <summary>
        /// Gets or sets the AudioLevel property. 
        /// This dependency property indicates what level this keyframe is set at.
        /// </summary>
        public double AudioLevel
        {
            get => (double)GetValue(AudioLevelProperty);
            set => SetValue(AudioLevelProperty, value);
        }

        /// <summary>
        /// Gets or sets the NextAudioLevel property. 
        /// This dependency property indicates what level the next audio keyframe is set at.
        /// </summary>
        public double NextAudioLevel
        {
            get => (double)GetValue(NextAudioLevelProperty);
            set => SetValue(NextAudioLevelProperty, value);
        }

        /// <summary>
        /// AudioLevel, NextAudioLevel, HasNextAudioKeyframe and both heights share this callback,
        /// so a change to any of them recomputes both offsets and moves the thumb.
        /// </summary>
        private static void OnAudioLevelPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((AudioLevelKeyframe)sender).UpdatePointsAndThumb();
        }

        /// <summary>
        /// Gets or sets the HasNextAudioKeyframe property. 
        /// This dependency property indicates whether this keyframe has a next keyframe.
        /// </summary>
        public bool HasNextAudioKeyframe
        {
            get => (bool)GetValue(HasNextAudioKeyframeProperty);
            set => SetValue(HasNextAudioKeyframeProperty, value);
        }

        /// <summary>
        /// Gets the AudioLevelPixelOffset property. 
        /// This dependency property indicates the offset from the top of the container for the audio level.
        /// </summary>
        public double AudioLevelPixelOffset
        {
            get => (double)GetValue(AudioLevelPixelOffsetProperty);
            private set => SetValue(AudioLevelPixelOffsetProperty, value);
        }

        /// <summary>
        /// Gets the NextAudioLevelPixelOffset property. 
        /// This dependency property indicates the offset from the top of the container for the next keyframe's audio level.
        /// </summary>
        public double NextAudioLevelPixelOffset
        {
            get => (double)GetValue(NextAudioLevelPixelOffsetProperty);
            private set => SetValue(NextAudioLevelPixelOffsetProperty, value);
        }

        /// <summary>
        /// Gets or sets the BottomSectionHeight property. 
        /// This dependency property indicates the height of the section below 0db.
        /// </summary>
        public double BottomSectionHeight
        {
            get => (double)GetValue(BottomSectionHeightProperty);
            set => SetValue(BottomSectionHeightProperty, value);
        }

        /// <summary>
        /// Gets or sets the TopSectionHeight property. 
        /// This dependency property indicates the height of the section above 0db.
        /// </summary>
        public double TopSectionHeight
        {
            get => (double)GetValue(TopSectionHeightProperty);
            set => SetValue(TopSectionHeightProperty, value);
        }

        private void UpdatePointsAndThumb()
        {
            AudioLevelPixelOffset = PixelOffsetFromAudioLevel(AudioLevel, BottomSectionHeight, TopSectionHeight);
            // Without a next keyframe, the next offset equals this one, which gives a flat line.
            NextAudioLevelPixelOffset = (HasNextAudioKeyframe) ? 
                PixelOffsetFromAudioLevel(NextAudioLevel, BottomSectionHeight, TopSectionHeight) : AudioLevelPixelOffset;

            // The thumb's top edge is placed on the level line.
            Canvas.SetTop(KeyframeThumb, AudioLevelPixelOffset);
        }

        /// <summary>
        /// Converts the audio level to an offset from the top of the envelope control.
        /// </summary>
        /// <param name="audioLevel">The double.</param>
        /// <param name="bottomSectionHeight">Height of the bottom section.</param>
        /// <param name="topSectionHeight">Height of the top section.</param>
        /// <returns>The transformed offset.</returns>
        public static double PixelOffsetFromAudioLevel(double audioLevel, double bottomSectionHeight, double topSectionHeight)
        {
            // Level scale runs from 0 at the bottom edge, through BottomMaxValue (1) at the
            // section boundary, up to TopMaxValue (5) at the top. A NaN level fails every test and
            // falls through to the last branch.
            double offset;
            // Out-of-range values are clamped first: level 5 or more gives 0, and level 0 or less
            // gives the full height.
            if (audioLevel >= TopMaxValue)
            {
                offset = 0;
            }
            else if (audioLevel <= 0)
            {
                offset = bottomSectionHeight + topSectionHeight;
            }
            else if (audioLevel >= BottomMaxValue) 
            {
                var percentageUnit = audioLevel - BottomMaxValue;

                // The 4.0 is TopMaxValue - BottomMaxValue, the number of level units across the
                // top section. With top 40: level 3 gives 40 - 2 * 40 / 4 = 20, and level 1 gives
                // 40, which is the boundary.
                offset = topSectionHeight - percentageUnit * topSectionHeight / 4.0;
            }
            else
            {
                // Linear over the bottom section. With bottom 20 and top 40: level 0.5 gives 20 -
                // 10 + 40 = 50.
                offset = bottomSectionHeight - audioLevel * bottomSectionHeight + topSectionHeight;
            }

            return offset;
        }

        /// <summary>
        /// Reverses PixelOffsetFromAudioLevel.
        /// </summary>
        /// <param name="offset">The pixel offset from the top.</param>
        /// <param name="bottomSectionHeight">Height of the bottom section.</param>
        /// <param name="topSectionHeight">Height of the top section.</param>
        /// <returns>The audio level at this offset.</returns>
        public static double AudioLevelFromPixelOffset(double offset, double bottomSectionHeight, double topSectionHeight)
        {
            // Inverse of PixelOffsetFromAudioLevel, with the tests in the mirror order.
            double totalHeight = bottomSectionHeight + topSectionHeight;
            double audioLevel;

            // With non-negative heights, these two clamps also stop both divisions below from
            // seeing a zero height. A zero top height makes every offset at or below it already ≤
            // 0, and a zero bottom height makes every offset beyond the top section already ≥
            // total.
            if (offset >= totalHeight)
            {
                audioLevel = 0;
            }
            else if (offset <= 0)
            {
                audioLevel = TopMaxValue;
            }
            else if (offset <= topSectionHeight) 
            {
                // Uses the same 4.0 as the forward mapping, and the two must change together. With
                // top 40: offset 20 gives 20 * 4 / 40 + 1 = 3, and offset 40 gives exactly 1.
                audioLevel = ((topSectionHeight - offset) * 4.0) / topSectionHeight + BottomMaxValue;
            }
            else
            {
                // With bottom 20 and total 60: offset 50 gives 10 * 1 / 20 = 0.5, which
                // round-trips the forward example.
                audioLevel = (totalHeight - offset) * BottomMaxValue / bottomSectionHeight;
            }

            return audioLevel;
        }

        // If this instance's sizes changed, it will update the thumb offset and the keyframe's rendering
        private void AudioLevelKeyframeSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePointsAndThumb();
        }
    }
}
