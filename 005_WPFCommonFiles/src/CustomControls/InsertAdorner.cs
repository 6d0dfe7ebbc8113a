using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace WPFCommonFiles.CustomControls
{
    /// <summary>
    /// The line that shows where a dragged item will be put: across the top of the adorned item,
    /// or across its bottom when IsTopHalf is false. It adds itself to the layer and Destroy
    /// removes it.
    /// </summary>
    public class InsertAdorner : Adorner
    {
        private static readonly Pen _pen = new Pen(SystemColors.HighlightBrush, 2);
        private readonly AdornerLayer _adornerLayer;

        public InsertAdorner(bool isTopHalf, UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            IsTopHalf = isTopHalf;
            _adornerLayer = adornerLayer;
            IsHitTestVisible = false;
            _adornerLayer?.Add(this);
        }

        public bool IsTopHalf { get; set; }

        public void Destroy()
        {
            _adornerLayer?.Remove(this);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = AdornedElement.RenderSize;
            var y = IsTopHalf ? 0 : size.Height;
            drawingContext.DrawLine(_pen, new Point(0, y), new Point(size.Width, y));
        }
    }
}
