using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interactivity;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary> A Behavior to compute ArcSegment points at runtime. **GROT.NeverTranslate**
    ///
    /// TrialProgressIndicatorBehavior (aka xx) is given an ArcSegment that serves as a Template. Arcs are inherently complicated compound shapes requiring a
    /// center point, etc. They're designed to be easily drawn.  Because the XAML power-user can draw, but not create an useful
    /// XAML and viewmodel bindings to adjust an arc's angel related to a CountdownClock, xx computes the arc's Point (a central ctrl point) and other details of the
    /// arc at runtime.
    ///
    /// xx is dependent on the semantics of ArcSegment (and related props),  See docs online for that control. SR 70349382
    /// </summary>

    /// <summary> This is based on https://stackoverflow.com/questions/49536635/how-to-animate-an-arc-or-trim-path-geometry-wpf </summary>
    internal class TrialProgressIndicatorBehavior : Behavior<ArcSegment>
    {
        public static readonly DependencyProperty StartPtProperty = DependencyProperty.Register(nameof(StartPt), typeof(Point), typeof(TrialProgressIndicatorBehavior), new PropertyMetadata(new Point(0, 0)));
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(nameof(Position),typeof(int), typeof(TrialProgressIndicatorBehavior), new PropertyMetadata(-1, OnParameterChanged));
        public static readonly DependencyProperty UpperLimitProperty = DependencyProperty.Register(nameof(UpperLimit), typeof(int), typeof(TrialProgressIndicatorBehavior), new PropertyMetadata(-1, OnParameterChanged));

        public Point StartPt
        {
            get => (Point)GetValue(StartPtProperty);
            set => SetValue(StartPtProperty,value);
        }
        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public int UpperLimit
        {
            get => (int)GetValue(UpperLimitProperty);
            set => SetValue(UpperLimitProperty, value);
        }

        /// <summary>
        /// Only Position and UpperLimit trigger a recompute, while a change to StartPt alone does
        /// not.
        /// </summary>
        private static void OnParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => (d as TrialProgressIndicatorBehavior)?.ComputeArcEndPoint();

        private void ComputeArcEndPoint()
        {
            // -1 is the unset default, so nothing is computed until both values have been
            // supplied, in either order.
            if (Position == -1 || UpperLimit == -1)
                return;
   
            if (AssociatedObject is null || DesignerProperties.GetIsInDesignMode(this))
                return;

            if (Position == 0)
            {
                AssociatedObject.Point = StartPt;
                AssociatedObject.IsLargeArc = false;
                return;
            }
            if (Position == UpperLimit)
            {
                // An arc whose end equals its start draws nothing, so a full circle is nudged 0.05
                // to the right. IsLargeArc keeps whatever value it had before.
                AssociatedObject.Point = new Point(StartPt.X + 0.05, StartPt.Y);
                return;
            }

            // Validation runs only after the 0 and full-limit shortcuts, so those two cases return
            // without being checked.
            ValidateProperties();

            // Width serves as the radius, which is valid only because the width and height are
            // checked to be equal.
            var radius       = AssociatedObject.Size.Width;
            var perPct       = 360.0 * Position / UpperLimit;
            // A sweep past half the circle needs the large-arc flag, or WPF draws the short way
            // round.
            AssociatedObject.IsLargeArc     = perPct > 180;
            // StartPt is the top of the circle, so the center lies one radius below it.
            var centerPt     = new Point(StartPt.X, StartPt.Y + radius);
            // The angle is measured counter-clockwise from the +X axis, and 90 puts zero progress
            // at the top. Y is subtracted because screen Y grows downward. For example, Position 1
            // and UpperLimit 4 give 90°, so the end lands at the circle's leftmost point.
            var endpointArc    = (90 + perPct) * Math.PI / 180.0; //convert deg to radians
            var endPt        = new Point(centerPt.X + Math.Cos(endpointArc) * radius,
                                         centerPt.Y - Math.Sin(endpointArc) * radius);
            AssociatedObject.Point = endPt;
        }

        private void ValidateProperties()
        {
            if (UpperLimit < 1 || Position < 0 || Position > UpperLimit)
                throw new InvalidOperationException(NeverTranslateNS.NeverTranslateClass.NeverTranslate(string.Format("Invalid dependency properties: Position={0}, UpperLimit={1}", Position, UpperLimit)));

            if (!Same(AssociatedObject.Size.Width, AssociatedObject.Size.Height))
                throw new InvalidOperationException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("ArcSegment.Size must be equal WxH"));

            if (AssociatedObject.SweepDirection == SweepDirection.Clockwise)
                throw new InvalidOperationException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Expecting a counter-clockwise SweepDirection"));
        }

        /// <summary>
        /// The tolerance absorbs floating-point noise in sizes.
        /// </summary>
        private static bool Same(double a, double b) => Math.Abs(a - b) < 0.0001;
    }
}
