/*
 * Sets the attached element's Margin from four side values, each of which a matching Invert flag
 * can negate. All nine dependency properties use OnMarginChanged as their change callback, and it
 * rebuilds the whole Thickness from the current values. OnAttached stores the element and calls
 * the same method once, so values set before attachment take effect then. When IsEnabled is false,
 * the margin is zero on every side.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    public class MarginBindingBehavior : Behavior<FrameworkElement>
    {

        #region Edges
        /// <summary>
        /// Null until OnAttached runs, so OnMarginChanged ignores changes before attachment and
        /// OnAttached applies them.
        /// </summary>
        private FrameworkElement _attachedElement;
        #endregion

        #region Behavior Overrides
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // Passes default event args because OnMarginChanged reads only the behavior's current
            // property values and never uses e.
            OnMarginChanged(this, default(DependencyPropertyChangedEventArgs));
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Static because it serves as the change callback for every property; sender is the
        /// behavior whose property changed. Example: Left=12, InvertLeft=true, Top=4 and the rest
        /// at their defaults gives Thickness(-12, 4, 0, 0).
        /// </summary>
        private static void OnMarginChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var marginBindingBehavior = sender as MarginBindingBehavior;
            var frameworkElement = marginBindingBehavior._attachedElement;
            if (frameworkElement == null)
                return;
            // The Thickness is replaced in full on every change, so any Margin the element got
            // from elsewhere is overwritten.
            frameworkElement.Margin = marginBindingBehavior.IsEnabled ?
                new Thickness(
                    marginBindingBehavior.InvertLeft ? -marginBindingBehavior.Left : marginBindingBehavior.Left,
                    marginBindingBehavior.InvertTop ? -marginBindingBehavior.Top : marginBindingBehavior.Top,
                    marginBindingBehavior.InvertRight ? -marginBindingBehavior.Right : marginBindingBehavior.Right,
                    marginBindingBehavior.InvertBottom ? -marginBindingBehavior.Bottom : marginBindingBehavior.Bottom) : new Thickness();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Defaults to true; setting it to false sets the margin to zero rather than keeping the
        /// last computed value.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(MarginBindingBehavior), new PropertyMetadata(true, OnMarginChanged));
        
        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value); 
        }

        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register("Left", typeof (double), typeof (MarginBindingBehavior), new PropertyMetadata(0.0, OnMarginChanged));

        public double Left 
        {
            get => (double)GetValue(LeftProperty);
            set => SetValue(LeftProperty, value);
        }

        /// <summary>
        /// Negates Left only; InvertTop, InvertRight and InvertBottom work the same way for their
        /// sides.
        /// </summary>
        public static readonly DependencyProperty InvertLeftProperty =
            DependencyProperty.Register("InvertLeft", typeof (bool), typeof (MarginBindingBehavior), new PropertyMetadata(false, OnMarginChanged));

        public bool InvertLeft 
        {
            get => (bool)GetValue(InvertLeftProperty);
            set => SetValue(InvertLeftProperty, value);
        }

        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register("Top", typeof(double), typeof (MarginBindingBehavior), new PropertyMetadata(0.0, OnMarginChanged));

        public double Top
        {
            get => (double)GetValue(TopProperty);
            set => SetValue(TopProperty, value);
        }
        public static readonly DependencyProperty InvertTopProperty =
            DependencyProperty.Register("InvertTop", typeof (bool), typeof (MarginBindingBehavior), new PropertyMetadata(false, OnMarginChanged));

        public bool InvertTop 
        {
            get => (bool)GetValue(InvertTopProperty);
            set => SetValue(InvertTopProperty, value);
        }

        public static readonly DependencyProperty RightProperty =
            DependencyProperty.Register("Right", typeof (double), typeof (MarginBindingBehavior), new PropertyMetadata(0.0, OnMarginChanged));

        public double Right 
        {
            get => (double)GetValue(RightProperty);
            set => SetValue(RightProperty, value);
        }

        public static readonly DependencyProperty InvertRightProperty =
            DependencyProperty.Register("InvertRight", typeof (bool), typeof (MarginBindingBehavior), new PropertyMetadata(false, OnMarginChanged));

        public bool InvertRight 
        {
            get => (bool)GetValue(InvertRightProperty);
            set => SetValue(InvertRightProperty, value);
        }

        public static readonly DependencyProperty BottomProperty =
            DependencyProperty.Register("Bottom", typeof(double), typeof(MarginBindingBehavior), new PropertyMetadata(0.0, OnMarginChanged));
        
        public double Bottom
        {
            get => (double)GetValue(BottomProperty);
            set => SetValue(BottomProperty, value);
        }

        public static readonly DependencyProperty InvertBottomProperty =
            DependencyProperty.Register("InvertBottom", typeof (bool), typeof (MarginBindingBehavior), new PropertyMetadata(false, OnMarginChanged));

        public bool InvertBottom 
        {
            get => (bool)GetValue(InvertBottomProperty);
            set => SetValue(InvertBottomProperty, value);
        }
        #endregion
    }
}
