/*
 * Publishes the horizontal position of the attached element's top-left corner, measured in
 * ParentElement's coordinate space, as the Offset dependency property. The value is recalculated
 * only when the attached element's size changes. A SizeChanged handler does this work; it is added
 * in OnAttached and removed in OnDetaching. As a result, a move without a resize leaves Offset
 * unchanged.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace WPFTimeline.TimelineUI.Media
{
    public class GetOffsetFromParentElementBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ParentElementProperty =
        DependencyProperty.Register(
            "ParentElement",
            typeof(FrameworkElement),
            typeof(GetOffsetFromParentElementBehavior),
            new PropertyMetadata(null));

        public FrameworkElement ParentElement
        {
            get => (FrameworkElement)GetValue(ParentElementProperty);
            set => SetValue(ParentElementProperty, value);
        }



        public static readonly DependencyProperty OffsetProperty =
        DependencyProperty.Register(
            "Offset",
            typeof(double),
            typeof(GetOffsetFromParentElementBehavior),
            new PropertyMetadata(0.0));

        public double Offset
        {
            get => (double)GetValue(OffsetProperty);
            set { }
        }


        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += GetOffsetFromParentElement;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= GetOffsetFromParentElement;
        }

        /// <summary>
        /// Translates the element's origin into ParentElement coordinates and keeps only X. If the
        /// origin maps to (120, 8), Offset becomes 120 and the 8 is dropped.
        /// </summary>
        private void GetOffsetFromParentElement(object sender, SizeChangedEventArgs e)
        {
            // Get the transform from the lower level element to the top-level parent element

            Point offset = AssociatedObject.TranslatePoint(new Point(0, 0), ParentElement);

            // Use the transformed position
            SetValue(OffsetProperty, offset.X);

        }
    }
}
