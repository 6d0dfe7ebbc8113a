/*
 * Keeps a keyframe control filling the space layout gives it, and places the top of KeyframeThumb
 * at half the control's height, redoing that placement on every SizeChanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.CursorPath
{
    [ExcludeFromCodeCoverage] // This is purely a control and can be tested via UI Test
    public partial class CursorPathKeyframe
    {
        public CursorPathKeyframe()
        {
            InitializeComponent();

            SizeChanged += OnKeyframeSizeChanged;
        }

        /// <summary>
        /// The base measure still runs so children get measured, but its result is returned only
        /// when a dimension is unbounded, because WPF rejects an infinite desired size; otherwise
        /// the control claims the full constraint.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            var defaultAlgorithResult =   base.MeasureOverride(constraint);

            if (double.IsPositiveInfinity(constraint.Width) || double.IsPositiveInfinity(constraint.Height))
            {
                return defaultAlgorithResult;
            }

            return constraint;
        }

        private static void OnHeightPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((CursorPathKeyframe) sender).UpdatePointsAndThumb();
        }

        private void UpdatePointsAndThumb()
        {
            Canvas.SetTop(KeyframeThumb, ActualHeight / 2);
        }

        private void OnKeyframeSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePointsAndThumb();
        }
    }
}
