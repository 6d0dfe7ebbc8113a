/*
 * Publishes the associated element's horizontal position relative to ParentElement through Offset.
 * The value is recomputed each time the associated element changes size.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class GetOffsetFromParentElementBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ParentElementProperty = DependencyProperty.Register(
            nameof(ParentElement),
            typeof(FrameworkElement),
            typeof(GetOffsetFromParentElementBehavior),
            new PropertyMetadata(null)
        );

        /// <summary>
        /// The element whose coordinate space the offset is measured in; it must be set before the
        /// first SizeChanged.
        /// </summary>
        public FrameworkElement ParentElement
        {
            get => (FrameworkElement)GetValue(ParentElementProperty);
            set => SetValue(ParentElementProperty, value);
        }

        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register(
            nameof(Offset),
            typeof(double),
            typeof(GetOffsetFromParentElementBehavior),
            new PropertyMetadata(0.0D)
        );

        /// <summary>
        /// Written by the behaviour through SetValue; it reads 0 until the first size change.
        /// </summary>
        public double Offset
        {
            get => (double)GetValue(OffsetProperty);
            set { }
        }

        protected override void OnAttached()
        {
            // Only size changes trigger a recompute, so a move without a resize leaves Offset
            // unchanged.
            AssociatedObject.SizeChanged += GetOffsetFromParentElement;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= GetOffsetFromParentElement;
        }

        private void GetOffsetFromParentElement(object sender, SizeChangedEventArgs e)
        {
            // TranslatePoint maps the element's top-left corner into ParentElement's coordinates;
            // for an element drawn 40 units right of ParentElement's left edge, X is 40. It throws
            // when the two elements share no common visual ancestor.
            Point positionFromParentElement = AssociatedObject.TranslatePoint(new Point(0, 0), ParentElement);
            // Only X is kept; any vertical offset is dropped.
            SetValue(OffsetProperty, positionFromParentElement.X);
        }
    }
}
