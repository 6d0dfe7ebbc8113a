/*
 * Builds the drag ghost from a ContentPresenter that is its only visual child and sizes it by
 * measuring that presenter. It places the ghost with a translate transform instead of through
 * layout, so UpdatePosition only has to make the adorner layer ask for transforms again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WPFCommonFiles.CustomControls
{
    /// <summary>
    /// A see-through copy of a dragged item, drawn with the item template over the adorned
    /// element and moved with the pointer; it adds itself to the layer and Destroy removes it.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly ContentPresenter _contentPresenter;
        private readonly AdornerLayer _adornerLayer;
        /// <summary>
        /// These two values hold the offset that GetDesiredTransform applies after the base
        /// transform; both are 0 until UpdatePosition is called.
        /// </summary>
        private double _left;
        private double _top;

        public DragAdorner(object data, DataTemplate dataTemplate, UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            _adornerLayer = adornerLayer;
            _contentPresenter = new ContentPresenter { Content = data, ContentTemplate = dataTemplate, Opacity = 0.7 };
            // Keeps the ghost out of hit testing, so pointer input reaches the elements beneath it
            // during the drag.
            IsHitTestVisible = false;
            // With a null layer every layer call is skipped, and the ghost is never shown.
            _adornerLayer?.Add(this);
        }

        public void UpdatePosition(double left, double top)
        {
            _left = left;
            _top = top;
            _adornerLayer?.Update(AdornedElement);
        }

        public void Destroy()
        {
            _adornerLayer?.Remove(this);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => _contentPresenter;

        protected override Size MeasureOverride(Size constraint)
        {
            _contentPresenter.Measure(constraint);
            return _contentPresenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_left, _top));
            return result;
        }
    }
}
