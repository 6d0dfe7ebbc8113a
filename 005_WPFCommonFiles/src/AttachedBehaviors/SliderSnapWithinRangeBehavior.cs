/*
 * Makes a Slider's thumb snap to nearby values from SnapPoints while it is being dragged. After
 * the slider loads, the behaviour finds the thumb in the template's PART_Track and handles its
 * DragDelta. When the dragged value falls within SnapRangePercent of the slider's range around a
 * snap point, the value jumps to that point. Holding Ctrl turns snapping off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class SliderSnapWithinRangeBehavior : Behavior<Slider>
    {
        public static readonly DependencyProperty SnapPointsProperty = DependencyProperty.Register(
           nameof(SnapPoints),
           typeof(DoubleCollection),
           typeof(SliderSnapWithinRangeBehavior),
           new PropertyMetadata(null)
       );

        /// <summary>
        /// Half-width of each snap window, as a percentage of Maximum minus Minimum; the default is
        /// 4.
        /// </summary>
        public static readonly DependencyProperty SnapRangePercentProperty = DependencyProperty.Register(
          nameof(SnapRangePercent),
          typeof(double),
          typeof(SliderSnapWithinRangeBehavior),
          new PropertyMetadata(4D)
      );

        private Slider _AttachedElement;
        /// <summary>
        /// Cached from the template on Loaded and used by the drag handler to check IsDragging.
        /// </summary>
        private Thumb _Thumb;

        protected override void OnAttached()
        {
            _AttachedElement = this.AssociatedObject;
            // The template parts exist only after the control is loaded, so finding the thumb
            // waits for Loaded.
            _AttachedElement.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, EventArgs e)
        {
            _Thumb = GetThumbFromSlider(_AttachedElement);
            // A template without a PART_Track Track leaves the slider with no snapping.
            if (_Thumb == null)
            {
                return;
            }
            _Thumb.DragDelta += thumb_Delta;
        }

        private void thumb_Delta(object sender, DragDeltaEventArgs e)
        {
            bool controlIsPressed = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            // Snapping applies only during a real drag, without Ctrl, and when snap points are
            // set.
            if (!_Thumb.IsDragging || controlIsPressed || SnapPoints == null)
            {
                return;
            }

            // Adds the drag's horizontal change to the current value to get the candidate value.
            double potentialNewValue = _AttachedElement.Value + e.HorizontalChange;
            // Example: Minimum 0, Maximum 100 and the default 4 percent give a snap window of 4 on
            // each side of every snap point.
            double snapDelta = (_AttachedElement.Maximum - _AttachedElement.Minimum) * (SnapRangePercent / 100);
            // Snap points are checked in collection order and the first whose window holds the
            // candidate wins. With points 25 and 50 and a window of 4, a candidate of 47 falls in
            // 46 to 54 and becomes 50.
            foreach (double snapPoint in SnapPoints)
            {
                double lowerSnapBoundary = snapPoint - snapDelta;
                double upperSnapBoundary = snapPoint + snapDelta;
                if ((potentialNewValue >= lowerSnapBoundary) && (potentialNewValue <= upperSnapBoundary))
                {
                    _AttachedElement.Value = snapPoint;
                    // Marks the drag step handled so handlers further along its route do not apply
                    // their own movement for it.
                    e.Handled = true;
                    break;
                }
            }
        }

        private Thumb GetThumbFromSlider(Slider slider)
        {
            // Looks up the Track by its template part name; the thumb comes from that Track.
            if (slider.Template.FindName(NeverTranslateClass.NeverTranslate("PART_Track"), slider) is Track sliderTrack)
            {
                return sliderTrack.Thumb;
            }
            return null;
        }

        public DoubleCollection SnapPoints
        {
            get => (DoubleCollection)GetValue(SnapPointsProperty);
            set => SetValue(SnapPointsProperty, value);
        }

        public double SnapRangePercent
        {
            get => (double)GetValue(SnapRangePercentProperty);
            set => SetValue(SnapRangePercentProperty, value);
        }
    }
}
