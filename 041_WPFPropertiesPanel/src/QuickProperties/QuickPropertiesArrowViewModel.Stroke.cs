using System.Windows.Media;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// The stroke width and color of the arrow: each change is sent to the quick properties gate
    /// for this Index, unless it comes from copying another view model.
    /// </summary>
    public partial class QuickPropertiesArrowViewModel
    {
        public partial double StrokeWidth
        {
            get => _strokeWidth;
            set => UpdateProperty(ref _strokeWidth, value, _quickPropertiesGate.ChangeQuickPropertiesStrokeWidth);
        }

        /// <summary>
        /// A picked color takes the stored alpha, so the arrow keeps its transparency.
        /// </summary>
        public partial Color StrokeColor
        {
            get => _strokeColor;
            set => UpdateProperty(ref _strokeColor, Color.FromArgb(_strokeColorAlpha, value.R, value.G, value.B), _quickPropertiesGate.ChangeQuickPropertiesStrokeColor);
        }
    }
}
